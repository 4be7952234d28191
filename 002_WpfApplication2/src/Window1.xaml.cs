using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Windows.Ink;
using System.Diagnostics;
using System.Xml.Serialization;
using System.IO;
using ixroto;

namespace WpfApplication2
{
	/// <summary>
	/// Interaction logic for Window1.xaml
	/// </summary>
	public partial class Window1 : Window
	{
		public const string
			_Filter = "map (*.xml)|*.xml";

		XmlSerializer
			_XmlSerializer;
		MapDatabase
			_MapDatabase = new MapDatabase();
		public CustomModes
			_CustomModes;

		public Window1()
		{
			InitializeComponent();
			Loaded += new RoutedEventHandler(Window1_Loaded);
		}

		void InkCanvas_KeyDown(object sender, KeyEventArgs e)
		{
			if( e.Key == Key.S)
			{
				SetMode( InkCanvasEditingMode.Select);
				_CustomModes = CustomModes.select;
			} // end of if()
			if( e.Key == Key.Q)
			{
				SetMode( InkCanvasEditingMode.Ink);
				_CustomModes = CustomModes.ink;
			} // end of if()
			if( e.Key == Key.A)
			{
				// None turns off the canvas's own inking, leaving the polygon corners to come only
				// from the clicks handled in InkCanvas_MouseDown.
				SetMode( InkCanvasEditingMode.None);
				_CustomModes = CustomModes.polygon;
			} // end of if()
		} // end of method

		void SetMode(InkCanvasEditingMode _mode)
		{
			// The open polygon is closed before the mode changes, so switching modes never leaves
			// a half-built polygon taking clicks.
			CloseActiveStroke();
			_InkCanvas.EditingMode = _mode;
		} // end of method

		void CloseActiveStroke()
		{
			if( _StrokeActive != null)
			{
				// Closes the stroke exactly as a drawn stroke would be closed, so an unfinished
				// polygon also ends on its first corner. Nulling it afterwards makes the next
				// click in polygon mode start a new stroke.
				InkCanvas_StrokeCollected( _InkCanvas, new InkCanvasStrokeCollectedEventArgs( _StrokeActive));
				_StrokeActive = null;
			} // end of if()
		} // end of method

		void InkCanvas_StrokeCollected( object sender, InkCanvasStrokeCollectedEventArgs e)
		{
			StylusPoint
				_StylusPoint = e.Stroke.StylusPoints[0];
			// Appends a copy of the first point, so the saved outline ends where it began. Every
			// call adds one more point, so a stroke passed through here twice ends up with two
			// closing copies.
			e.Stroke.StylusPoints.Add( _StylusPoint);
		} // end of method

		List<MapDatabase.Polygon> SavePolygons()
		{
			List<MapDatabase.Polygon>
				_Polygons = new List<MapDatabase.Polygon>();
			// Every stroke is saved, the ones drawn in ink mode too; only a CustomStroke carries
			// an image path.
			foreach( Stroke _Stroke in _InkCanvas.Strokes)
			{
				CustomStroke
					_CustomStroke = _Stroke as CustomStroke;
				List< System.Windows.Point>
					_Points = new List< System.Windows.Point>();
				foreach( StylusPoint _StylusPoint in _Stroke.StylusPoints)
				{
					System.Windows.Point
						_point = new System.Windows.Point();
					// Coordinates are cut to whole pixels toward zero, e.g. 12.9 becomes 12, so
					// the XML holds integer positions.
					_point.X = (int) _StylusPoint.X;
					_point.Y = (int) _StylusPoint.Y;
					_Points.Add( _point);
				} // end of foreach()
				MapDatabase.Polygon
					_Polygon = new MapDatabase.Polygon();
					_Polygon._Points = _Points;
				if( _CustomStroke != null)
					_Polygon._path = _CustomStroke._ImagePath;
				_Polygons.Add( _Polygon);
			} // end of foreach()
			return _Polygons;
		} // end of method

		public void SaveFile( object sender, RoutedEventArgs e)
		{
			List< MapDatabase.Polygon>
				_Polygons = SavePolygons();
			_MapDatabase._Polygons = _Polygons;

			MemoryStream
				_MemoryStream = new MemoryStream();
			// The XML is built in memory before a path is chosen, so a cancelled save dialog
			// writes nothing to disk.
			_XmlSerializer.Serialize( _MemoryStream, _MapDatabase);

			if( string.IsNullOrEmpty( Properties.Settings.Default.FilePath))
			{
				Properties.Settings.Default.FilePath = Dialogs.Save( _Filter);
			} // end of if()
			// Checked again because the save dialog may return nothing; in that case the save is
			// quietly skipped.
			if( !string.IsNullOrEmpty( Properties.Settings.Default.FilePath))
			{
				byte[]
					buffer = _MemoryStream.ToArray();
				File.WriteAllBytes( Properties.Settings.Default.FilePath, buffer);
			} // end of if()
		} // end of method

		private void _InkCanvas_MouseMove(object sender, MouseEventArgs e)
		{

			System.Windows.Point
				_Point = e.GetPosition( _InkCanvas);
			string
				_str = ((int)_Point.X).ToString() + ":" + ((int)_Point.Y).ToString();
			_TextBlock.Text = _str;
		} // end of method

		public void OpenFile( object sender, RoutedEventArgs e)
		{
			string
				_FilePath = Dialogs.Open( _Filter);
			if( _FilePath == null)
				return;
			Properties.Settings.Default.FilePath = _FilePath;
			Properties.Settings.Default.Save();

			OpenFile( Properties.Settings.Default.FilePath);
		} // end of method

		void Window1_Loaded( object sender, RoutedEventArgs e)
		{
			// The serializer must exist before the saved file is reopened below, since OpenFile
			// uses it.
			_XmlSerializer = new XmlSerializer( typeof( MapDatabase));
			this.CommandBindings.Add( new CommandBinding( ApplicationCommands.Save, SaveFile));
			this.CommandBindings.Add( new CommandBinding( ApplicationCommands.Open, OpenFile));
			_InkCanvas.StrokeCollected += new InkCanvasStrokeCollectedEventHandler(InkCanvas_StrokeCollected);
			_InkCanvas.KeyDown += new KeyEventHandler(InkCanvas_KeyDown);
			_InkCanvas.MouseDown += new MouseButtonEventHandler(InkCanvas_MouseDown);
			_InkCanvas.MouseMove += new MouseEventHandler(_InkCanvas_MouseMove);
			if( Properties.Settings.Default.FilePath != null && Properties.Settings.Default.FilePath.Length > 0)
			{
				// A remembered map that was moved, deleted or can't be read leaves the canvas empty,
				// and the next save asks for a path.
				try
				{
					OpenFile( Properties.Settings.Default.FilePath);
				}
				catch( System.Exception)
				{
					Properties.Settings.Default.FilePath = null;
				} // end of try
			} // end of if()
			// The canvas takes focus so its KeyDown handler gets the mode keys without a click
			// first.
			_InkCanvas.Focus();
		} // end of method

		CustomStroke
			_StrokeActive = null;

		private void InkCanvas_MouseDown(object sender, MouseButtonEventArgs e)
		{
			if( e.LeftButton == MouseButtonState.Pressed)
			{
				if( _CustomModes == CustomModes.polygon)
				{
					// The first left click starts a new polygon from one point and adds it to the
					// canvas at once; later clicks add corners to it.
					if( _StrokeActive == null)
					{
						StylusPointCollection
							_StylusPointCollection = new StylusPointCollection();
						System.Windows.Point
							_Point = e.GetPosition( _InkCanvas);
						_StylusPointCollection.Add( new StylusPoint( _Point.X, _Point.Y));
						_StrokeActive = new CustomStroke( _StylusPointCollection);
						_InkCanvas.Strokes.Add( _StrokeActive);
					}
					else
					{
						System.Windows.Point
							_Point = e.GetPosition( _InkCanvas);
						StylusPoint
							_StylusPoint = new StylusPoint( _Point.X, _Point.Y);
						_StrokeActive.StylusPoints.Add( _StylusPoint);
					} // end of if()
				} // end of if()
			}
			else
			{
				// Any press with the left button up ends the current polygon.
				CloseActiveStroke();
			} // end of if()
		} // end of method

		private void OpenFile( string _FilePath)
		{
			if( !( _FilePath != null && _FilePath.Length > 0))
				Debugger.Break();
			byte[]
				buffer = File.ReadAllBytes( _FilePath);
			MemoryStream
				_MemoryStream = new MemoryStream( buffer);
			_MapDatabase = (MapDatabase) _XmlSerializer.Deserialize( _MemoryStream);

			// The loaded file replaces all strokes instead of adding to them, a polygon still being
			// built too.
			_InkCanvas.Strokes.Clear();
			_StrokeActive = null;
			foreach( MapDatabase.Polygon _Polygon in _MapDatabase._Polygons)
			{
				StylusPointCollection
					_StylusPointCollection = new StylusPointCollection();
				foreach( System.Windows.Point _Point in _Polygon._Points)
				{
					StylusPoint
						_StylusPoint = new StylusPoint( _Point.X, _Point.Y);
					_StylusPointCollection.Add( _StylusPoint);
				} // end of foreach()
				CustomStroke
					_CustomStroke = new CustomStroke( _StylusPointCollection);
				_CustomStroke._ImagePath = _Polygon._path;
				_InkCanvas.Strokes.Add( _CustomStroke);
			} // end of foreach()
		} // end of method

		public class MapDatabase
		{
			public List< Polygon>
				_Polygons = new List< Polygon>();

			public class Polygon
			{
				public string
					_path;
				public List< System.Windows.Point>
					_Points = new List< System.Windows.Point>();
			} // end of class
		} // end of class

		private class CustomStroke : Stroke
		{
			public string
				_ImagePath;
			public CustomStroke( StylusPointCollection _StylusPointCollection) : base(_StylusPointCollection)
			{
			} // end of constructor
		} // end of class

		public enum CustomModes
		{
			select,
			ink,
			polygon,
			startLocation
		} // end of enum
	} // end of class
}
