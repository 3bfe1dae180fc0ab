using System.Globalization;
using Velviza.Frs.Database.Data;
using Velviza.Gps;

namespace Velviza.Frs.FieldLayout
{
    /// <summary>
    /// This class utilizes the GPS and the grid to provide takings in a map.
    /// </summary>
    internal class Measure
    {
        /// <summary>
        /// Read once in the constructor and used as the display name for whichever point stands in
        /// for the current GPS position.
        /// </summary>
        private readonly string _currentGpsLabel;
        
        private readonly Resco.Controls.DetailView.DetailView _detailViewMeasure;

        private readonly FieldMapper _fieldMapper;

        private GpsCoordinate _point1GpsCoordinate;

        private string _point1Name;

        private GpsCoordinate _point2GpsCoordinate;

        private string _point2Name;

        private Resco.Controls.DetailView.ItemTextBox _textBoxDistance;

        private Resco.Controls.DetailView.ItemTextBox _textBoxPoint1;

        private Resco.Controls.DetailView.ItemTextBox _textBoxPoint2;

        /// <summary>
        /// Initializes an instance of the <see cref="Measure"/> class.
        /// </summary>
        /// <param name="detailViewMeasure">
        /// This is the measure detail view to display the measure coordinates.  If it is null, there isn't any UI displaying measure information.
        /// </param>
        /// <param name="textBoxDistance">
        /// This parameter is the unitsTextBox in the measure control used to display the units of the distance.
        /// </param>
        /// <param name="textBoxPoint1">
        /// This parameter is the textBoxPoint1 in the measure control used to display point 1 as a name.
        /// </param>
        /// <param name="textBoxPoint2">
        /// This parameter is the textBoxPoint2 in the measure control used to display point 2 as a name.
        /// </param>
        /// <param name="fieldMapper">
        /// The field mapper object used to refresh the measure when the screen is updated and to show the GPS points in the database.
        /// </param>
        public Measure(Resco.Controls.DetailView.DetailView detailViewMeasure, Resco.Controls.DetailView.ItemTextBox textBoxDistance, Resco.Controls.DetailView.ItemTextBox textBoxPoint1, Resco.Controls.DetailView.ItemTextBox textBoxPoint2, FieldMapper fieldMapper)
        {
            _detailViewMeasure = detailViewMeasure;
            _textBoxDistance = textBoxDistance;
            _textBoxPoint1 = textBoxPoint1;
            _textBoxPoint2 = textBoxPoint2;
            _fieldMapper = fieldMapper;
            _currentGpsLabel = FrsFieldLayout.GetResourceString("Current");
        }

        /// <summary>
        /// Gets or sets the Point1GpsCoordinate.
        /// </summary>
        public GpsCoordinate Point1GpsCoordinate
        {
            get
            {
                return _point1GpsCoordinate;
            }

            set
            {
                // The field is assigned before any UI work, so the coordinate is kept even when
                // the display update throws ObjectDisposedException because the controls are gone.
                // Names are updated before drawing so the text boxes match the current selection.
                try
                {
                    _point1GpsCoordinate = value;
                    UpdatePointNames();
                    DrawMeasurePointsAndDistance();
                }
                catch (System.ObjectDisposedException)
                {
                }
            }
        }

        /// <summary>
        /// Gets or sets the Point2GpsCoordinate.
        /// </summary>
        public GpsCoordinate Point2GpsCoordinate
        {
            get
            {
                return _point2GpsCoordinate;
            }

            set
            {
                // Same order and disposal handling as Point1GpsCoordinate.
                try
                {
                    _point2GpsCoordinate = value;
                    UpdatePointNames();
                    DrawMeasurePointsAndDistance();
                }
                catch (System.ObjectDisposedException)
                {
                }
            }
        }

        /// <summary>
        /// This is used so the references to the controls can be changed out on a ReInitializeScreen.  This is needed because it cannot
        /// be assume the controls in the new instance are instances of the old ones.
        /// </summary>
        /// <param name="textBoxDistance">unitsTextBox of the Measure Control.</param>
        /// <param name="textBoxPoint1">TextboxPoint1 of the Measure Control.</param>
        /// <param name="textBoxPoint2">TextboxPoint2 of the Measure Control.</param>
        public void SetControlFields(Resco.Controls.DetailView.ItemTextBox textBoxDistance, Resco.Controls.DetailView.ItemTextBox textBoxPoint1, Resco.Controls.DetailView.ItemTextBox textBoxPoint2)
        {
            // The detail view reference is readonly and is not replaced here; only the item text
            // boxes inside it are swapped.
            _textBoxDistance = textBoxDistance;
            _textBoxPoint1 = textBoxPoint1;
            _textBoxPoint2 = textBoxPoint2;
        }

        /// <summary>
        /// This method stores the current GPS position in a measure control.  This also checks if one of the two points are selected in the measure control.
        /// </summary>
        public void StoreCurrentPositionInMeasure()
        {
            // Without a field mapper the stored points and names are left untouched.
            if (_fieldMapper != null)
            {
                // measure - if one point is unselected, and one is the current position, then populate the unselected with the Gps Cordinates.
                if (_fieldMapper.SelectedFeature == null && _fieldMapper.SelectedSecondaryFeature != null &&
                    _fieldMapper.CurrentPosition != null)
                {
                    // Point 1 takes the current position only when it is unselected and point 2 is
                    // selected; with both unselected it is cleared below. A selected point 1 keeps
                    // whatever coordinate it already has.
                    Point1GpsCoordinate = new GpsCoordinate(
                        _fieldMapper.CurrentPosition.LatitudeDecimal, _fieldMapper.CurrentPosition.LongitudeDecimal);
                }
                else if (_fieldMapper.SelectedFeature == null)
                {
                    Point1GpsCoordinate = null;
                }

                // measure, set the current gps coords to point two if point two isn't selected
                if (_fieldMapper.SelectedFeature != null && _fieldMapper.SelectedSecondaryFeature == null
                    && _fieldMapper.CurrentPosition != null)
                {
                    // The name is set before the property because the setter redraws at once.
                    _point2Name = _currentGpsLabel;
                    Point2GpsCoordinate = new GpsCoordinate(
                        _fieldMapper.CurrentPosition.LatitudeDecimal, _fieldMapper.CurrentPosition.LongitudeDecimal);
                }
                else if (_fieldMapper.SelectedSecondaryFeature == null)
                {
                    // Clearing either coordinate also blanks the distance on the next draw.
                    Point2GpsCoordinate = null;
                }
            }
        }

        /// <summary>
        /// This method updates the point names based on which points are selected.  If the secondary point is selected, and the primary point is not,
        /// the primary point is the current gps.  If the primary point is selected and the secondary point is not, the secondary point is the current gps.
        /// </summary>
        private void UpdatePointNames()
        {
            // A selected feature always supplies its own label. When exactly one side is selected,
            // the other side is labelled as the current position. With neither selected, both
            // names are cleared.
            if (_fieldMapper != null)
            {
                if (_fieldMapper.SelectedSecondaryFeature != null)
                {
                    _point2Name = _fieldMapper.SelectedSecondaryFeature.Label;
                }

                if (_fieldMapper.SelectedFeature != null)
                {
                    _point1Name = _fieldMapper.SelectedFeature.Label;
                }

                if (_fieldMapper.SelectedFeature == null && _fieldMapper.SelectedSecondaryFeature != null)
                {
                    _point1Name = _currentGpsLabel;
                }
                else if (_fieldMapper.SelectedFeature != null && _fieldMapper.SelectedSecondaryFeature == null)
                {
                    _point2Name = _currentGpsLabel;
                }

                if (_fieldMapper.SelectedFeature == null && _fieldMapper.SelectedSecondaryFeature == null)
                {
                    _point1Name = null;
                    _point2Name = null;
                }
            }
        }

        /// <summary>
        /// This method updates the measure control to display the coordinates and distance.
        /// </summary>
        public void DrawMeasurePointsAndDistance()
        {
            // A null name is shown as empty text so a cleared point does not keep its previous
            // label on screen.
            if (_point1Name != null)
            {
                ThreadSafe.UpdateDetailViewTextItem(_detailViewMeasure, _textBoxPoint1, _point1Name);
            }
            else
            {
                const string EmptyText = "";
                ThreadSafe.UpdateDetailViewTextItem(_detailViewMeasure, _textBoxPoint1, EmptyText);
            }

            if (_point2Name != null)
            {
                ThreadSafe.UpdateDetailViewTextItem(_detailViewMeasure, _textBoxPoint2, _point2Name);
            }
            else
            {
                const string EmptyText = "";
                ThreadSafe.UpdateDetailViewTextItem(_detailViewMeasure, _textBoxPoint2, EmptyText);
            }

            // Distance needs both coordinates; otherwise the field is emptied so a stale distance
            // never remains.
            if (Point1GpsCoordinate != null && Point2GpsCoordinate != null)
            {
                // Formatted with the current culture, so the decimal separator follows the device
                // locale, e.g. 12.35 or 12,35 with two decimals.
                double distance = GreatCircle.GetDistance(Point1GpsCoordinate, Point2GpsCoordinate);

                // this value has to be in meters, and the units have to be in the measure control:  FRS-1455
                // (all values in GPS are in meters)
                string distanceString = UnitHelper.GetValueForFieldLayout(distance, SystemData.Instance.CurrentUnits).ToString(
                    FrsFieldLayout.GetResourceString("TwoDecimalPlaceToStringFormat"), CultureInfo.CurrentCulture);
                ThreadSafe.UpdateDetailViewTextItem(_detailViewMeasure, _textBoxDistance, distanceString);
            }
            else
            {
                const string EmptyText = "";
                ThreadSafe.UpdateDetailViewTextItem(_detailViewMeasure, _textBoxDistance, EmptyText);
            }
        }
    }
}
