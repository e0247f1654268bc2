/*
 * Draws an editable polyline on a parent control. A blue start button and a red end button mark
 * the ends, and green node buttons lie between them. Node positions are kept as fractions of the
 * parent's size and saved as "x;y;id" strings in an XML file named after Name under the data
 * path's image folder. The parent's Paint handler draws the segments in list order. Mouse handlers
 * on every button raise Clicked, RClicked and Updated, and dragging a node saves the file again
 * when the mouse is released.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Lorvolia;

public class PipeLine
{
   /// <summary>
   /// Pairs one green DragButton with the id that AddNode, RemoveNode and RClicked use to identify
   /// it.
   /// </summary>
   private class Node
   {
      public DragButton Db;

      public int NodeId;

      /// <summary>
      /// Returns (-1, -1) when no button is attached, and setting it does nothing in that case.
      /// </summary>
      public Point Location
      {
         get
         {
            if (Db == null)
               return new Point(-1, -1);

            return Db.Location;
         }
         set
         {
            if (Db != null)
               Db.Location = value;
         }
      }

      /// <summary>
      /// Turns parent-relative fractions into pixels; e.g. a parent 800 wide with x = 0.25 puts the
      /// button at X = 200, and Convert.ToInt32 rounds any fractional pixel.
      /// </summary>
      public void SetLocationByPercent(double x, double y)
      {
         if (Db == null)
            return;

         var width = Db.Parent.Width;
         var height = Db.Parent.Height;

         Db.Location = new Point(System.Convert.ToInt32(width * x), System.Convert.ToInt32(height * y));
      }

      /// <summary>
      /// Leaves dx and dy unchanged when there is no button; a zero-sized parent gives infinity or
      /// NaN, since the division is on doubles.
      /// </summary>
      public void GetLocationPercent(ref double dx, ref double dy)
      {
         if (Db == null)
            return;

         dx = Db.Location.X;
         dx /= Db.Parent.Width;
         dy = Db.Location.Y;
         dy /= Db.Parent.Height;
      }

      /// <summary>
      /// Reads the current fractions and applies them again, so the button is placed through the
      /// same rounding path used when loading.
      /// </summary>
      public void ContextToSurface()
      {
         double x = 0, y = 0;
         GetLocationPercent(ref x, ref y);
         SetLocationByPercent(x, y);
      }

      /// <summary>
      /// Gives the serialized form "x;y;id", e.g. "0.25;0.5;3"; Load splits on ';' in this order,
      /// and both format and parse the doubles with the current culture.
      /// </summary>
      public string Yield()
      {
         if (Db == null)
            return null;

         double dx = 0, dy = 0;
         GetLocationPercent(ref dx, ref dy);
         return dx + ";" + dy + ";" + NodeId;
      }

      /// <summary>
      /// Creates the button at (1,1) and then moves it to the stored fractions of cParent, so the
      /// parent must already have its final size.
      /// </summary>
      public void Load(string data, Control cParent)
      {
         Db = new DragButton(1, 1, Color.Green, cParent);
         NodeId = System.Convert.ToInt32(data.Split(';')[2]);
         Db.NodeId = NodeId;
         SetLocationByPercent(System.Convert.ToDouble(data.Split(';')[0]), System.Convert.ToDouble(data.Split(';')[1]));
      }
   }

   /// <summary>
   /// Scratch list that the NodeDataCollection getter refills and the deserializer replaces; Load
   /// then builds nodes from it.
   /// </summary>
   private ArrayList _alData = new();

   /// <summary>
   /// Order matters: Paint draws start button, then each node in this order, then the end button.
   /// </summary>
   private readonly ArrayList _alNodes = new();

   private readonly Control _cParent;

   private readonly string _db1Id = "";
   private readonly DragButton _db1;

   private readonly string _db2Id = "";
   private readonly DragButton _db2;

   private readonly string _sDataPath = "";

   /// <summary>
   /// When set, Paint uses a wider (6) but fainter (alpha 80) pen than the normal width 3, alpha
   /// 120.
   /// </summary>
   public bool BHighLight;

   /// <summary>
   /// Set by a left mouse-down on any button and cleared on mouse-up; while set, endpoint
   /// LocationChanged handlers raise no Updated.
   /// </summary>
   private bool _bMoving;

   public Color Cl;

   public Color CText;

   private bool _disabled;

   /// <summary>
   /// _sx, _sy, _ex and _ey cache the endpoint fractions that ContextToSurface uses to put the
   /// endpoints back.
   /// </summary>
   private double _ex;

   private double _ey;
   public string Name = "";

   private double _sx;

   private double _sy;

   /// <summary>
   /// Takes pixel coordinates and puts the two ends 60 px apart around the start point. Ids 0 and
   /// -1 mark start and end so that AddNode and RClicked can tell them apart from nodes.
   /// UpdatePercentages must run after the buttons are placed so that the cached fractions match
   /// them.
   /// </summary>
   public PipeLine(int startX, int startY, Color cl, Control cParent, string id1, string id2, string sName, string sDataPath)
   {
      _db1 = new DragButton(startX - 30, startY, Color.Blue, cParent);
      _db2 = new DragButton(startX + 30, startY, Color.Red, cParent);
      _cParent = cParent;
      Cl = cl;
      CText = Color.Black;
      _cParent.Paint += cParent_Paint;
      _db1.LocationChanged += db1_LocationChanged;
      _db2.LocationChanged += db2_LocationChanged;
      _db1.MouseDown += db1_MouseDown;
      _db2.MouseDown += db2_MouseDown;
      _db1.MouseUp += db1_MouseUp;
      _db2.MouseUp += db2_MouseUp;
      _db1.NodeId = 0;
      _db2.NodeId = -1;

      _sDataPath = sDataPath;

      _db1Id = id1;
      _db2Id = id2;
      Name = sName;

      UpdatePercentages();
      Load();
   }

   /// <summary>
   /// Takes fractions of the parent size, caches them first, and then places both end buttons by
   /// those fractions before loading the saved nodes.
   /// </summary>
   public PipeLine(double startX, double startY, double endX, double endY, Color cl, Control cParent, string id1, string id2, string sName, string sDataPath)
   {
      _db1 = new DragButton(1, 1, Color.Blue, cParent);
      _db2 = new DragButton(1, 1, Color.Red, cParent);
      _sx = startX;
      _sy = startY;
      _ex = endX;
      _ey = endY;
      _cParent = cParent;
      Cl = cl;
      CText = Color.Black;
      SetStartXy(startX, startY);
      SetEndXy(endX, endY);

      _sDataPath = sDataPath;

      _cParent.Paint += cParent_Paint;
      _db1.LocationChanged += db1_LocationChanged;
      _db2.LocationChanged += db2_LocationChanged;
      _db1.MouseDown += db1_MouseDown;
      _db2.MouseDown += db2_MouseDown;
      _db1.MouseUp += db1_MouseUp;
      _db2.MouseUp += db2_MouseUp;
      _db1.NodeId = 0;
      _db2.NodeId = -1;

      _db1Id = id1;
      _db2Id = id2;
      Name = sName;

      Load();
   }

   /// <summary>
   /// Each read rebuilds the list from the live nodes, so serializing always writes the current
   /// button positions.
   /// </summary>
   [XmlArray("nodesDataArray")]
   [XmlArrayItem("nodeData", typeof(string))]
   public ArrayList NodeDataCollection
   {
      get
      {
         _alData.Clear();
         foreach (Node n in _alNodes)
            _alData.Add(n.Yield());

         return _alData;
      }
      set => _alData = value;
   }

   /// <summary>
   /// Moves the start button to a fraction of the parent's current size; the cached _sx, _sy are
   /// not touched here.
   /// </summary>
   public void SetStartXy(double x, double y)
   {
      var width = _cParent.Width;
      var height = _cParent.Height;

      _db1.Location = new Point(System.Convert.ToInt32(width * x), System.Convert.ToInt32(height * y));
   }

   public event Update Updated;

   protected virtual void OnClick()
   {
      if (Clicked != null)
         Clicked(this);
   }

   public event Click Clicked;

   protected virtual void OnUpdated(object me, double startx, double starty, double endx, double endy)
   {
      if (Updated != null)
         Updated(me, startx, starty, endx, endy);
   }

   public delegate void Update(object me, double startx, double starty, double endx, double endy);

   /// <summary>
   /// An empty node list deletes the file instead of writing an empty array, so the next Load finds
   /// no file and creates no nodes.
   /// </summary>
   public void Persist()
   {
      if (_alNodes.Count == 0)
      {
         System.IO.File.Delete(_sDataPath + @"\image\map_" + Name + ".xml");
         return;
      }

      TextWriter textWriter = new StreamWriter(_sDataPath + @"\image\map_" + Name + ".xml");
      var serializer = new XmlSerializer(typeof(ArrayList));
      serializer.Serialize(textWriter, NodeDataCollection);
      textWriter.Close();
   }

   /// <summary>
   /// Disposes and unhooks every current node before reading, so calling this twice does not
   /// duplicate buttons or handlers.
   /// </summary>
   public void Load()
   {
      foreach (Node n in _alNodes)
      {
         n.Db.Dispose();
         n.Db.LocationChanged -= db_LocationChanged;
         n.Db.MouseDown -= db_MouseDown;
         n.Db.MouseUp -= db_MouseUp;
      }

      _alNodes.Clear();

      if (System.IO.File.Exists(_sDataPath + @"\image\map_" + Name + ".xml"))
      {
         var fs = new System.IO.FileStream(_sDataPath + @"\image\map_" + Name + ".xml", System.IO.FileMode.Open);
         var ser = new XmlSerializer(typeof(ArrayList));
         NodeDataCollection = (ArrayList)ser.Deserialize(fs);

         fs.Close();

         foreach (string s in _alData)
         {
            var node = new Node();
            node.Load(s, _cParent);
            node.Db.LocationChanged += db_LocationChanged;
            node.Db.MouseDown += db_MouseDown;
            node.Db.MouseUp += db_MouseUp;
            _alNodes.Add(node);
         }
      }
   }

   protected virtual void OnRClick(Point scrPoint, int pos)
   {
      if (RClicked != null)
         RClicked(this, scrPoint, pos);
   }

   public event RightClick RClicked;

   public void SetEndXy(double x, double y)
   {
      var width = _cParent.Width;
      var height = _cParent.Height;

      _db2.Location = new Point(System.Convert.ToInt32(width * x), System.Convert.ToInt32(height * y));
   }

   /// <summary>
   /// The new node starts on top of the referenced button: 0 is the start, -1 the end, any other
   /// value a node id. For a node id, pos ends one past the match, so the new node goes right after
   /// it; e.g. ids [4,7,2] with nodeId 7 gives pos 2 and the order [4,7,8,2].
   /// </summary>
   public void AddNode(int nodeId)
   {
      DragButton db = null;
      var pos = 0;

      if (nodeId == 0)
         db = new DragButton(_db1.Location.X, _db1.Location.Y, Color.Green, _cParent);
      else if (nodeId == -1)
         db = new DragButton(_db2.Location.X, _db2.Location.Y, Color.Green, _cParent);
      else
      {
         foreach (Node n in _alNodes)
         {
            ++pos;
            if (n.NodeId == nodeId)
            {
               db = new DragButton(n.Db.Location.X, n.Db.Location.Y, Color.Green, _cParent);
               break;
            }
         }
      }

      db.LocationChanged += db_LocationChanged;
      db.MouseDown += db_MouseDown;
      db.MouseUp += db_MouseUp;
      var n1 = new Node();
      n1.Db = db;
      // The id is one above the highest id in use, taken before the insert.
      var newId = 1;
      foreach (Node existing in _alNodes)
         if (existing.NodeId >= newId)
            newId = existing.NodeId + 1;
      db.NodeId = newId;
      n1.NodeId = newId;

      // Inserting at 0 puts the node first after the start button; -1 appends it so it is last
      // before the end button.
      if (nodeId == 0)
         _alNodes.Insert(0, n1);
      else if (nodeId == -1)
      {
         if (_alNodes.Count > 0)
            _alNodes.Insert(_alNodes.Count, n1);
         else
            _alNodes.Add(n1);
      }
      else
         _alNodes.Insert(pos, n1);

      Persist();
   }

   /// <summary>
   /// Ids below 1 belong to the endpoints and are ignored. An unknown id still causes a save and a
   /// repaint.
   /// </summary>
   public void RemoveNode(int nodeId)
   {
      if (nodeId < 1)
         return;

      Node node = null;

      foreach (Node n in _alNodes)
      {
         if (n.NodeId == nodeId)
         {
            node = n;
            break;
         }
      }

      if (node != null)
      {
         node.Db.Dispose();
         _alNodes.Remove(node);
      }

      Persist();

      _cParent.Invalidate();
   }

   /// <summary>
   /// Converts the start button's pixel position to fractions of the parent, e.g. X 200 in a width
   /// of 800 gives 0.25.
   /// </summary>
   public void GetStartXy(ref double dx, ref double dy)
   {
      dx = _db1.Location.X;
      dx /= _cParent.Width;
      dy = _db1.Location.Y;
      dy /= _cParent.Height;
   }

   public void GetEndXy(ref double dx, ref double dy)
   {
      dx = _db2.Location.X;
      dx /= _cParent.Width;
      dy = _db2.Location.Y;
      dy /= _cParent.Height;
   }

   private void UpdatePercentages()
   {
      GetStartXy(ref _sx, ref _sy);
      GetEndXy(ref _ex, ref _ey);
   }

   /// <summary>
   /// Reloads nodes from the file, which places them by fractions of the current parent size, and
   /// restores the ends from the cache, so the line keeps its shape after the parent is resized.
   /// </summary>
   public void ContextToSurface()
   {
      Load();
      SetStartXy(_sx, _sy);
      SetEndXy(_ex, _ey);
      _cParent.Invalidate();
   }

   /// <summary>
   /// Setting _disabled stops painting even if a Paint event is still being handled. The instance
   /// cannot be used again after this.
   /// </summary>
   public void Kill()
   {
      _db1.Dispose();
      _db2.Dispose();
      _disabled = true;

      _cParent.Paint -= cParent_Paint;
      _db1.LocationChanged -= db1_LocationChanged;
      _db2.LocationChanged -= db2_LocationChanged;
      _db1.MouseDown -= db1_MouseDown;
      _db2.MouseDown -= db2_MouseDown;
      _db1.MouseUp -= db1_MouseUp;
      _db2.MouseUp -= db2_MouseUp;

      foreach (Node n in _alNodes)
      {
         n.Db.Dispose();
         n.Db.LocationChanged -= db_LocationChanged;
         n.Db.MouseDown -= db_MouseDown;
         n.Db.MouseUp -= db_MouseUp;
      }
   }

   /// <summary>
   /// Removes only the saved file; nodes in memory stay until the next Load or Persist.
   /// </summary>
   public void Erase()
   {
      System.IO.File.Delete(_sDataPath + @"\image\map_" + Name + ".xml");
   }

   /// <summary>
   /// The 5 px Y offset moves each drawn point below the button's top-left corner. With no nodes,
   /// pv equals the start point, so the final DrawLine joins start and end directly.
   /// </summary>
   private void cParent_Paint(object sender, PaintEventArgs e)
   {
      if (!_disabled)
      {
         var cnt = _alNodes.Count;
         var g = e.Graphics;

         Pen p = null;
         if (!BHighLight)
            p = new Pen(Color.FromArgb(120, Cl), 3);
         else
            p = new Pen(Color.FromArgb(80, Cl), 6);

         var loc = new Point();
         loc = _db1.Location;
         loc.Y += 5;

         var pv = new Point();

         if (cnt == 0)
            pv = loc;
         else
            foreach (Node n in _alNodes)
            {
               pv = new Point();
               pv = n.Db.Location;
               pv.Y += 5;
               g.DrawLine(p, loc, pv);
               loc = pv;
            }

         var pEnd = new Point();
         pEnd = _db2.Location;
         pEnd.Y += 5;
         g.DrawLine(p, pv, pEnd);

         g.DrawString(_db1Id, new Font(FontFamily.GenericSansSerif, 12), new SolidBrush(CText), _db1.Location.X + 5, _db1.Location.Y);
         g.DrawString(_db2Id, new Font(FontFamily.GenericSansSerif, 12), new SolidBrush(CText), _db2.Location.X + 5, _db2.Location.Y);
      }
   }

   /// <summary>
   /// Scales both axes by the width ratio alone; e.g. a parent 800 wide drawn into 1600 gives
   /// dscale 2, so (100,50) becomes (200,100). The +5 offset is added after scaling. BHighLight and
   /// _disabled are ignored.
   /// </summary>
   public void RenderOnGraphics(System.Drawing.Graphics g, System.Drawing.Size size)
   {
      var dscale = (double)size.Width / _cParent.Width;

      var cnt = _alNodes.Count;

      Pen p;
      p = new Pen(Color.FromArgb(120, Cl), 3);

      var loc = new Point();

      loc.X = (int)(_db1.Location.X * dscale);
      loc.Y = (int)(_db1.Location.Y * dscale);

      loc.Y += 5;

      var pv = new Point();

      if (cnt == 0)
         pv = loc;
      else
         foreach (Node n in _alNodes)
         {
            pv = new Point();
            pv.X = (int)(n.Db.Location.X * dscale);
            pv.Y = (int)(n.Db.Location.Y * dscale);
            pv.Y += 5;
            g.DrawLine(p, loc, pv);
            loc = pv;
         }

      var pEnd = new Point();

      pEnd.X = (int)(_db2.Location.X * dscale);
      pEnd.Y = (int)(_db2.Location.Y * dscale);

      pEnd.Y += 5;
      g.DrawLine(p, pv, pEnd);

      g.DrawString(_db1Id, new Font(FontFamily.GenericSansSerif, 12), new SolidBrush(CText), (int)(_db1.Location.X * dscale) + 5, (int)(_db1.Location.Y * dscale));

      g.DrawString(_db2Id, new Font(FontFamily.GenericSansSerif, 12), new SolidBrush(CText), (int)(_db2.Location.X * dscale) + 5, (int)(_db2.Location.Y * dscale));
   }

   /// <summary>
   /// Only the start-side cache is refreshed here. Updated receives fractions read before that
   /// refresh, which are the same values.
   /// </summary>
   private void db1_LocationChanged(object sender, EventArgs e)
   {
      if (!_bMoving)
      {
         double sx = 0;
         double sy = 0;
         double ex = 0;
         double ey = 0;
         GetStartXy(ref sx, ref sy);
         GetEndXy(ref ex, ref ey);
         GetStartXy(ref _sx, ref _sy);
         OnUpdated(this, sx, sy, ex, ey);
      }
   }

   /// <summary>
   /// Refreshes both cached pairs, unlike the start handler, before raising Updated.
   /// </summary>
   private void db2_LocationChanged(object sender, EventArgs e)
   {
      if (!_bMoving)
      {
         double sx = 0;
         double sy = 0;
         double ex = 0;
         double ey = 0;
         GetStartXy(ref sx, ref sy);
         GetEndXy(ref ex, ref ey);
         UpdatePercentages();
         OnUpdated(this, sx, sy, ex, ey);
      }
   }

   /// <summary>
   /// A left press starts a drag and raises Clicked; a right press raises RClicked with the screen
   /// point and id 0.
   /// </summary>
   private void db1_MouseDown(object sender, MouseEventArgs e)
   {
      if (e.Button == MouseButtons.Left)
      {
         _bMoving = true;
         OnClick();
      }
      else if (e.Button == MouseButtons.Right)
         OnRClick(_db1.PointToScreen(new Point(e.X, e.Y)), 0);
   }

   private void db2_MouseDown(object sender, MouseEventArgs e)
   {
      if (e.Button == MouseButtons.Left)
      {
         _bMoving = true;
         OnClick();
      }
      else if (e.Button == MouseButtons.Right)
         OnRClick(_db2.PointToScreen(new Point(e.X, e.Y)), -1);
   }

   /// <summary>
   /// Raises Updated once, at the end of a drag, with both ends as fractions of the parent.
   /// </summary>
   private void db1_MouseUp(object sender, MouseEventArgs e)
   {
      if (_bMoving)
      {
         _bMoving = false;
         double sx = 0;
         double sy = 0;
         double ex = 0;
         double ey = 0;
         GetStartXy(ref sx, ref sy);
         GetEndXy(ref ex, ref ey);
         UpdatePercentages();
         OnUpdated(this, sx, sy, ex, ey);
      }
   }

   private void db2_MouseUp(object sender, MouseEventArgs e)
   {
      if (_bMoving)
      {
         _bMoving = false;
         double sx = 0;
         double sy = 0;
         double ex = 0;
         double ey = 0;
         GetStartXy(ref sx, ref sy);
         GetEndXy(ref ex, ref ey);
         UpdatePercentages();
         OnUpdated(this, sx, sy, ex, ey);
      }
   }

   /// <summary>
   /// Intentionally empty: node moves raise nothing during a drag, and the new positions are saved
   /// on mouse-up.
   /// </summary>
   private void db_LocationChanged(object sender, EventArgs e)
   {
   }

   private void db_MouseDown(object sender, MouseEventArgs e)
   {
      if (e.Button == MouseButtons.Left)
      {
         _bMoving = true;
         OnClick();
      }
      else if (e.Button == MouseButtons.Right)
         OnRClick(((DragButton)sender).PointToScreen(new Point(e.X, e.Y)), ((DragButton)sender).NodeId);
   }

   /// <summary>
   /// Saves node positions before raising Updated, so listeners see the file already written.
   /// </summary>
   private void db_MouseUp(object sender, MouseEventArgs e)
   {
      if (_bMoving)
      {
         _bMoving = false;
         Persist();

         double sx = 0;
         double sy = 0;
         double ex = 0;
         double ey = 0;
         GetStartXy(ref sx, ref sy);
         GetEndXy(ref ex, ref ey);
         UpdatePercentages();
         OnUpdated(this, sx, sy, ex, ey);
      }
   }

   public delegate void Click(object sender);

   /// <summary>
   /// db carries 0 for start, -1 for end or a node id, the same values that AddNode and RemoveNode
   /// accept.
   /// </summary>
   public delegate void RightClick(object sender, Point screenPnt, int db);
}
