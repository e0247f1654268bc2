using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Threading.Tasks;

namespace LorvoliaUtils
{
    /// <summary>
    /// Client of the inference web service that reads the distance shown on a survey frame and
    /// predicts the defects in it, in one call.
    /// </summary>
    public class CombinedService
    {
        private readonly Uri _endpoint;

        /// <param name="useLocalService">true for a service running on this computer.</param>
        public CombinedService(bool useLocalService)
        {
            _endpoint = new Uri(useLocalService ? "http://localhost:8000/combined" : "https://ai.vendor.example/combined");
        }

        /// <summary>
        /// Posts the frame as a JPEG with the API key and returns the service's answer.
        /// </summary>
        public async Task<CombinedResult> GetCombinedResultsAsync(Bitmap image, string apiKey)
        {
            using (var jpeg = new MemoryStream())
            using (var client = new HttpClient())
            {
                image.Save(jpeg, ImageFormat.Jpeg);
                var content = new MultipartFormDataContent { { new ByteArrayContent(jpeg.ToArray()), "image", "frame.jpg" } };
                client.DefaultRequestHeaders.Add("X-Api-Key", apiKey);
                using (HttpResponseMessage response = await client.PostAsync(_endpoint, content).ConfigureAwait(false))
                {
                    response.EnsureSuccessStatusCode();
                    using (Stream body = await response.Content.ReadAsStreamAsync().ConfigureAwait(false))
                    {
                        return (CombinedResult)new DataContractJsonSerializer(typeof(CombinedResult)).ReadObject(body);
                    }
                }
            }
        }
    }

    [DataContract]
    public class CombinedResult
    {
        [DataMember(Name = "distances")]
        public List<DistanceResult> Distances { get; set; }

        [DataMember(Name = "predictions")]
        public List<PredictionResult> Predictions { get; set; }
    }

    /// <summary>A distance read from the frame's text, e.g. "12.40".</summary>
    [DataContract]
    public class DistanceResult
    {
        [DataMember(Name = "distance")]
        public string Distance { get; set; }
    }

    /// <summary>A defect class found in the frame, e.g. "Crack".</summary>
    [DataContract]
    public class PredictionResult
    {
        [DataMember(Name = "class")]
        public string Class { get; set; }
    }
}
