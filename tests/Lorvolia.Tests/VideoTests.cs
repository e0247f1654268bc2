using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Lorvolia.Tests
{
    public class VideoTests
    {
        static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        static void Pump(int ms)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
        }

        [Fact]
        public void VideoControlShowsOnAFormWithItsPlayer()
        {
            using (Form f = new Form { Size = new Size(400, 460) })
            {
                var video = new velteDor.uCtrl.uCtrlVideo();
                f.Controls.Add(video);
                f.Show();
                Pump(200);
                Assert.True(video.Visible);
                var player = Field<SELRABEX.raldaZo.VMR9Player>(video, "_video");
                Assert.NotNull(player);
                Assert.Equal(TimeSpan.Zero, player.Duration);
                Assert.False(player.Playing);
            }
        }
    }
}
