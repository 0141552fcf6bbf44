/*
 * Holds one entry's appearance settings as a mutable object that reports most changes through
 * INotifyPropertyChanged. The constructor seeds defaults through the public setters, so the same
 * notifying code runs, though no handler can be attached yet. Field-backed properties raise
 * PropertyChanged with their own name on every set. The auto-properties raise nothing, so a
 * listener never learns of changes to ShapeType, AllowRemoveFromToc, TocSource, SourceIndex,
 * TocGroupName, Name or the symbology members.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using LANNOLOR.Chart.TOC.Interface;

namespace LANNOLOR.Chart.TOC
{
    /// <summary>
    /// Setters raise the event even when the new value equals the old one, so assigning the same
    /// Color twice produces two notifications.
    /// </summary>
    public class StyleAppearance : IStyleAppearance, IStyleAppearanceBase, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields for the notifying properties; writing them directly skips
        /// PropertyChanged.
        /// </summary>
        private int _drawingIndex;
        private string _title;
        private bool _visible;
        private Color _color;
        private Color _lineColor;
        private int _size;
        private PointStyle _pointStyle;
        private int _width;
        private bool _dashStyleSupport;
        private DashStyle _dashStyle;
        private bool _markerSupport;
        private bool _showMarker;
        private PointStyle _markerStyle;
        private int _markerSize;
        private Color _markerColor;
        private PointFillStyle _markerFillStyle;
        private string _target;
        private int _targetIndex;

        /// <summary>
        /// Members not set here keep language defaults: Visible and ShowMarker false, Width and
        /// DrawingIndex 0, PointStyle and MarkerStyle Square, MarkerFillStyle
        /// TransparentColoredBorder, ShapeType Line, DashStyle Solid, and Title, Name, TocSource,
        /// TocGroupName and MapSuiteSymbology null.
        /// </summary>
        public StyleAppearance()
        {
            AllowRemoveFromToc = true;
            // The two indexes start differently: SourceIndex at int.MinValue here and TargetIndex
            // at -1 below, so a check for an untouched index must test the matching starting
            // value.
            SourceIndex = int.MinValue;
            DashStyleSupport = true;
            Size = 5;
            MarkerSupport = false;
            MarkerSize = 5;
            Color = Color.CornflowerBlue;
            LineColor = Color.RoyalBlue;
            MarkerColor = Color.RoyalBlue;
            // Created here so callers can add details at once without a null check; the public
            // setter can still replace it with null.
            MapSuiteSymbologyDetailList=new List<IMapSuiteSymbologyDetail>();

            TargetIndex = -1;
            // The starting Target text comes from the project's resources rather than a literal.
            Target = Properties.Resources.TargetNameDafault;
        }

        /// <summary>
        /// Null until a handler subscribes; NotifyPropertyChanged checks it before raising.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public string Target
        {
            get { return _target; }
            set
            {
                _target = value;
                NotifyPropertyChanged("Target");
            }
        }

        public int TargetIndex
        {
            get { return _targetIndex; }
            set
            {
                _targetIndex = value;
                NotifyPropertyChanged("TargetIndex");
            }
        }

        /// <summary>
        /// ShapeType and the next four auto-properties raise no change event, unlike the
        /// field-backed properties around them.
        /// </summary>
        public ShapeType ShapeType { get; set; }

        public bool AllowRemoveFromToc { get; set; }

        public string TocSource { get; set; }

        public int SourceIndex { get; set; }

        public string TocGroupName { get; set; }

        public int DrawingIndex
        {
            get { return _drawingIndex; }
            set
            {
                _drawingIndex = value;
                NotifyPropertyChanged("DrawingIndex");
            }
        }

        /// <summary>
        /// Name is an auto-property too, so renaming raises nothing while changing Title does.
        /// </summary>
        public string Name { get; set; }

        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                NotifyPropertyChanged("Title");
            }
        }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                _visible = value;
                NotifyPropertyChanged("Visible");
            }
        }

        public Color Color
        {
            get { return _color; }
            set
            {
                _color = value;
                NotifyPropertyChanged("Color");
            }
        }

        public Color LineColor
        {
            get { return _lineColor; }
            set
            {
                _lineColor = value;
                NotifyPropertyChanged("LineColor");
            }
        }

        public int Size
        {
            get { return _size; }
            set
            {
                _size = value;
                NotifyPropertyChanged("Size");
            }
        }

        public PointStyle PointStyle
        {
            get { return _pointStyle; }
            set
            {
                _pointStyle = value;
                NotifyPropertyChanged("PointStyle");
            }
        }

        public int Width
        {
            get { return _width; }
            set
            {
                _width = value;
                NotifyPropertyChanged("Width");
            }
        }

        public bool DashStyleSupport
        {
            get { return _dashStyleSupport; }
            set
            {
                _dashStyleSupport = value;
                NotifyPropertyChanged("DashStyleSupport");
            }
        }

        public DashStyle DashStyle
        {
            get { return _dashStyle; }
            set
            {
                _dashStyle = value;
                NotifyPropertyChanged("DashStyle");
            }
        }

        /// <summary>
        /// Notifies with its own name, though Trigger has no matching member.
        /// </summary>
        public bool MarkerSupport
        {
            get { return _markerSupport; }
            set
            {
                _markerSupport = value;
                NotifyPropertyChanged("MarkerSupport");
            }
        }

        public bool ShowMarker
        {
            get { return _showMarker; }
            set
            {
                _showMarker = value;
                NotifyPropertyChanged("ShowMarker");
            }
        }

        public PointStyle MarkerStyle
        {
            get { return _markerStyle; }
            set
            {
                _markerStyle = value;
                NotifyPropertyChanged("MarkerStyle");
            }
        }

        public int MarkerSize
        {
            get { return _markerSize; }
            set
            {
                _markerSize = value;
                NotifyPropertyChanged("MarkerSize");
            }
        }

        public Color MarkerColor
        {
            get { return _markerColor; }
            set
            {
                _markerColor = value;
                NotifyPropertyChanged("MarkerColor");
            }
        }

        public PointFillStyle MarkerFillStyle
        {
            get { return _markerFillStyle; }
            set
            {
                _markerFillStyle = value;
                NotifyPropertyChanged("MarkerFillStyle");
            }
        }

        /// <summary>
        /// Neither symbology property notifies; MapSuiteSymbologyDetailList is also absent from
        /// IStyleAppearance, so code holding only the interface cannot reach it.
        /// </summary>
        public IMapSuiteSymbology MapSuiteSymbology { get; set; }

        public List<IMapSuiteSymbologyDetail> MapSuiteSymbologyDetailList { get; set; }

        /// <summary>
        /// Each setter passes its name explicitly; inside a setter CallerMemberName would supply
        /// the same name if the argument were left out. The sender is this instance, and nothing is
        /// raised while no handler is attached, as during construction.
        /// </summary>
        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
