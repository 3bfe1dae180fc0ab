using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Velviza.FRS.Database.Cache;
using Velviza.Frs.Database.Data;

namespace Velviza.FRS.Mobile.Controls
{
    /// <summary>
    /// The field map of the Spatial tab (CollectDataScreen) and of MapViewScreen: the members those
    /// screens call. The drawing of the plots (005's FieldMapper on a DoubleBufferedPanel) is not
    /// here yet; until it is, the grid keeps its size, data selectors and selected plot only.
    /// </summary>
    public class SpatialGrid : UserControl
    {
        private List<Identifier> _identifiers = new List<Identifier>();
        private List<MapTraitTemplateInfo> _traits = new List<MapTraitTemplateInfo>();
        private MapSize _mapSize;
        private PlotPosition _selectedPlot;

        public event EventHandler<TraitDataRequestEventArgs> TraitDataRequest;
        public event EventHandler<IdentifierDataRequestEventArgs> IdentifierDataRequest;
        public event EventHandler<PlotStatusRequestEventArgs> PlotStatusRequest;
        public event EventHandler<PlotDisplayPositionRequestEventArgs> PlotDisplayPositionRequest;
        public event EventHandler SelectedPlotChanged;

        /// <summary>
        /// True while the grid is grown by the toolbar's height (ChangeSizeOfGrid with a positive delta).
        /// </summary>
        public bool IsDecreasedSize { get; private set; }

        public PlotPosition SelectedPlot
        {
            get { return _selectedPlot; }
            set
            {
                _selectedPlot = value;
                if (SelectedPlotChanged != null)
                {
                    SelectedPlotChanged(this, EventArgs.Empty);
                }
            }
        }

        public void CreateGrid(MapSize mapSize, double plotWidth, double plotDepth, double fieldWidth, double fieldDepth)
        {
            _mapSize = mapSize;
        }

        public void LoadCurrentDataSelectorForCollect(List<Identifier> identifiers, List<MapTraitTemplateInfo> traits)
        {
            _identifiers = identifiers;
            _traits = traits;
        }

        public void LoadCurrentDataSelectorForViewMaps(List<Identifier> identifiers, List<MapTraitTemplateInfo> traits)
        {
            LoadCurrentDataSelectorForCollect(identifiers, traits);
        }

        public void ScrollToSelectedPlot()
        {
        }

        public void FocusOnGrid()
        {
            Focus();
        }

        public void ChangeSizeOfGrid(int deltaHeight)
        {
            Height += deltaHeight;
            IsDecreasedSize = deltaHeight > 0;
        }

        public void SpatialMapKeyDown(object sender, KeyEventArgs e)
        {
            OnKeyDown(e);
        }
    }
}
