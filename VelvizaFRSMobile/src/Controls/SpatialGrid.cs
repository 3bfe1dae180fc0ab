using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Velviza.FRS.Base.Spatial;
using Velviza.FRS.Database.Cache;
using Velviza.Frs.Database.Data;

namespace Velviza.FRS.Mobile.Controls
{
    /// <summary>
    /// The field map of the Spatial tab (CollectDataScreen) and of MapViewScreen: Velviza.FRS.Base's FieldMapper
    /// drawn on a DoubleBufferedPanel, the plots coloured by their status and labelled with the
    /// value of the identifier or trait picked in the data selector. A tap or the arrow keys pick a
    /// plot, a drag moves the field, the + and - buttons zoom.
    /// </summary>
    public partial class SpatialGrid : UserControl
    {
        #region Fields

        /// <summary>
        /// A touch that moves less than this many pixels on both axes is a tap, not a drag.
        /// </summary>
        private const int PanSensitivity = 10;

        private bool _allowDrag;
        private Bitmap _buffer;
        private Point _dragOrigin;
        private bool _dragging;
        private FieldMapper _fieldMapper;

        /// <summary>
        /// Entry i is the identifier or trait shown by selector row i.
        /// </summary>
        private readonly List<object> _selectorItems = new List<object>();

        /// <summary>
        /// Set while the screen places the selection, so only the user's picks raise
        /// SelectedPlotChanged.
        /// </summary>
        private bool _settingSelectedPlot;

        public event EventHandler<TraitDataRequestEventArgs> TraitDataRequest;
        public event EventHandler<IdentifierDataRequestEventArgs> IdentifierDataRequest;
        public event EventHandler<PlotStatusRequestEventArgs> PlotStatusRequest;
        public event EventHandler<PlotDisplayPositionRequestEventArgs> PlotDisplayPositionRequest;

        /// <summary>
        /// Raised when the user picks a plot (tap or arrow key), not when SelectedPlot is set.
        /// </summary>
        public event EventHandler SelectedPlotChanged;

        #endregion

        #region Constructors and Destructors

        public SpatialGrid()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        /// <summary>
        /// True while the tab's toolbar takes part of the grid's height (ChangeSizeOfGrid with a
        /// positive amount).
        /// </summary>
        public bool IsDecreasedSize { get; private set; }

        public PlotPosition SelectedPlot
        {
            get { return _fieldMapper != null ? _fieldMapper.SelectedPlot : null; }
            set
            {
                if (_fieldMapper != null)
                {
                    _settingSelectedPlot = true;
                    _fieldMapper.SelectPlot(value);
                    _settingSelectedPlot = false;
                    ShowSelectedPlotPosition();
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Builds the field of mapSize plots, each plotWidth by plotDepth in a field of fieldWidth by
        /// fieldDepth, and selects plot 1:1.
        /// </summary>
        public void CreateGrid(MapSize mapSize, double plotWidth, double plotDepth, double fieldWidth, double fieldDepth)
        {
            if (_fieldMapper != null)
            {
                _fieldMapper.Dispose();
            }

            // The scale factor is the DPI height divided by 96: 1, or 2 on VGA.
            _fieldMapper = new FieldMapper(spatialMap.Width, spatialMap.Height, (int)CurrentAutoScaleDimensions.Height / 96,
                                           mapSize, plotWidth, plotDepth, fieldWidth, fieldDepth);
            _fieldMapper.RequestData += HandleRequestData;
            _fieldMapper.MapInvalidated += HandleInvalidateMap;
            _fieldMapper.SelectedPlotChanged += HandleSelectedPlotChanged;
            _fieldMapper.CreateGrid();
            SelectedPlot = new PlotPosition(1, 1);
        }

        public void LoadCurrentDataSelectorForCollect(List<Identifier> identifiers, List<MapTraitTemplateInfo> traits)
        {
            // Only the traits the template shows are offered.
            LoadDataSelector(identifiers, traits.FindAll(t => t.Visible));
        }

        public void LoadCurrentDataSelectorForViewMaps(List<Identifier> identifiers, List<MapTraitTemplateInfo> traits)
        {
            LoadDataSelector(identifiers, traits);
        }

        public void ScrollToSelectedPlot()
        {
            if (_fieldMapper != null)
            {
                _fieldMapper.CenterToSelectedPlot();
            }
        }

        public void FocusOnGrid()
        {
            spatialMap.Focus();
        }

        /// <summary>
        /// A positive amount is the toolbar's height taken from the grid, a negative one gives it
        /// back. The tab page resizes the grid; the map is fitted to its new size and the selected
        /// plot kept in view.
        /// </summary>
        public void ChangeSizeOfGrid(int deltaHeight)
        {
            IsDecreasedSize = deltaHeight > 0;
            MapResize(this, EventArgs.Empty);
        }

        /// <summary>
        /// The arrow keys move the selected plot by one plot.
        /// </summary>
        public void SpatialMapKeyDown(object sender, KeyEventArgs e)
        {
            if (_fieldMapper == null || _fieldMapper.SelectedPlot == null)
            {
                return;
            }

            switch (e.KeyCode)
            {
                case Keys.Up:
                    _fieldMapper.MoveSelectedPlotUpOne();
                    break;
                case Keys.Down:
                    _fieldMapper.MoveSelectedPlotDownOne();
                    break;
                case Keys.Left:
                    _fieldMapper.MoveSelectedPlotLeftOne();
                    break;
                case Keys.Right:
                    _fieldMapper.MoveSelectedPlotRightOne();
                    break;
                default:
                    return;
            }

            e.Handled = true;
        }

        #endregion

        #region Methods

        private void LoadDataSelector(List<Identifier> identifiers, List<MapTraitTemplateInfo> traits)
        {
            // The entry shown before is kept when it is still offered; otherwise the first trait,
            // or the first identifier when there are no traits.
            string previous = dataSelector.SelectedItem as string;
            _selectorItems.Clear();
            dataSelector.Items.Clear();
            foreach (MapTraitTemplateInfo trait in traits)
            {
                _selectorItems.Add(trait);
                dataSelector.Items.Add(trait.Name);
            }
            foreach (Identifier identifier in identifiers)
            {
                _selectorItems.Add(identifier);
                dataSelector.Items.Add(identifier.DisplayName);
            }

            int index = previous != null ? dataSelector.Items.IndexOf(previous) : -1;
            dataSelector.SelectedIndex = index >= 0 ? index : (dataSelector.Items.Count > 0 ? 0 : -1);
        }

        private void DataSelectorSelectedIndexChanged(object sender, EventArgs e)
        {
            if (_fieldMapper != null)
            {
                _fieldMapper.RedrawMap();
            }
        }

        /// <summary>
        /// Gives the FieldMapper a plot's style from its status and its label from the selected
        /// identifier or trait.
        /// </summary>
        private void HandleRequestData(object sender, RequestDataEventArgs e)
        {
            if (PlotStatusRequest != null)
            {
                var statusArgs = new PlotStatusRequestEventArgs(e.PlotPosition);
                PlotStatusRequest(this, statusArgs);

                if (statusArgs.OutOfSubMap)
                {
                    e.PlotData.PlotStyle = PlotStyle.OutOfSubMap;
                }
                else if (statusArgs.PlotStatus == Plot.Status.NonActive)
                {
                    e.PlotData.PlotStyle = PlotStyle.NonActive;
                }
                else if (statusArgs.PlotStatus == Plot.Status.FillerPlot)
                {
                    e.PlotData.PlotStyle = PlotStyle.Filler;
                }
                else if (statusArgs.HasData)
                {
                    e.PlotData.PlotStyle = PlotStyle.Data;
                }
            }

            int selected = dataSelector.SelectedIndex;
            if (selected < 0)
            {
                return;
            }

            var trait = _selectorItems[selected] as MapTraitTemplateInfo;
            if (trait != null && TraitDataRequest != null)
            {
                var traitArgs = new TraitDataRequestEventArgs(e.PlotPosition, PlotPosition.Empty, trait);
                TraitDataRequest(this, traitArgs);
                e.PlotData.Text = traitArgs.TraitDataString ?? string.Empty;
            }

            var identifier = _selectorItems[selected] as Identifier;
            if (identifier != null && IdentifierDataRequest != null)
            {
                var identifierArgs = new IdentifierDataRequestEventArgs(e.PlotPosition, PlotPosition.Empty, identifier);
                IdentifierDataRequest(this, identifierArgs);
                e.PlotData.Text = identifierArgs.IdentifierDataString ?? string.Empty;
            }
        }

        private void HandleInvalidateMap(object sender, MapInvalidatedEventArgs e)
        {
            ThreadSafe.InvalidateControl(spatialMap, e.ClipRectangle);
        }

        private void HandleSelectedPlotChanged(object sender, EventArgs e)
        {
            if (_settingSelectedPlot)
            {
                return;
            }

            ShowSelectedPlotPosition();
            if (SelectedPlotChanged != null)
            {
                SelectedPlotChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Shows the selected plot's display range and row beside the data selector.
        /// </summary>
        private void ShowSelectedPlotPosition()
        {
            string text = string.Empty;
            if (SelectedPlot != null && PlotDisplayPositionRequest != null)
            {
                var args = new PlotDisplayPositionRequestEventArgs(SelectedPlot);
                PlotDisplayPositionRequest(this, args);
                text = args.DisplayPositionString;
            }
            plotPositionLabel.Text = text;
        }

        private void ZoomInClick(object sender, EventArgs e)
        {
            if (_fieldMapper != null && _fieldMapper.SelectedPlot != null)
            {
                _fieldMapper.ZoomIn();
            }
            spatialMap.Focus();
        }

        private void ZoomOutClick(object sender, EventArgs e)
        {
            if (_fieldMapper != null && _fieldMapper.SelectedPlot != null)
            {
                _fieldMapper.ZoomOut();
            }
            spatialMap.Focus();
        }

        private void MapResize(object sender, EventArgs e)
        {
            if (_fieldMapper != null)
            {
                _fieldMapper.SetMapSize(spatialMap.Width, spatialMap.Height);
                // Centring clamps the field into the new size and redraws it.
                _fieldMapper.CenterToSelectedPlot();
            }

            // The next paint makes a buffer of the new size.
            if (_buffer != null)
            {
                _buffer.Dispose();
                _buffer = null;
            }
        }

        private void MapPaint(object sender, PaintEventArgs e)
        {
            if (_fieldMapper != null && spatialMap.Width > 0 && spatialMap.Height > 0)
            {
                if (_buffer == null)
                {
                    _buffer = new Bitmap(spatialMap.Width, spatialMap.Height);
                }

                // The whole map is drawn into the buffer; only the clipped area is copied.
                using (Graphics graphics = Graphics.FromImage(_buffer))
                {
                    _fieldMapper.DrawFieldMap(graphics);
                }
                e.Graphics.DrawImage(_buffer, e.ClipRectangle, e.ClipRectangle, GraphicsUnit.Pixel);
            }
            else
            {
                e.Graphics.Clear(Color.White);
            }
        }

        private void MapMouseDown(object sender, MouseEventArgs e)
        {
            spatialMap.Focus();
            _dragOrigin = new Point(e.X, e.Y);
            _allowDrag = true;
        }

        private void MapMouseMove(object sender, MouseEventArgs e)
        {
            if (_allowDrag && _fieldMapper != null)
            {
                // A finger moving right pans left, so the field follows the finger.
                int xDif = _dragOrigin.X - e.X;
                int yDif = _dragOrigin.Y - e.Y;

                if (Math.Abs(xDif) >= PanSensitivity || Math.Abs(yDif) >= PanSensitivity)
                {
                    _dragging = true;

                    if (xDif < 0)
                        _fieldMapper.PanLeft(-xDif);
                    else
                        _fieldMapper.PanRight(xDif);

                    if (yDif > 0)
                        _fieldMapper.PanDown(yDif);
                    else
                        _fieldMapper.PanUp(-yDif);

                    _dragOrigin = new Point(e.X, e.Y);
                }
            }
        }

        private void MapMouseUp(object sender, MouseEventArgs e)
        {
            _allowDrag = false;

            // A finished drag does not also pick a plot.
            if (_dragging)
            {
                _dragging = false;
                return;
            }

            if (_fieldMapper != null)
            {
                _fieldMapper.SelectPlot(new Point(e.X, e.Y));
            }
        }

        private void MapKeyDown(object sender, KeyEventArgs e)
        {
            // Keys the panel gets go to the grid's own KeyDown, which the screens handle.
            OnKeyDown(e);
        }

        private void MapPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // The arrow keys move the selected plot rather than the focus.
            e.IsInputKey = true;
        }

        #endregion
    }
}
