using System;
using System.Collections.Generic;

namespace Velviza.FRS.Base.Spatial
{
    /// <summary>
    /// Steps CurrentZoom along a fixed ladder, clamped to MinimumZoom and MaximumZoom. Extent mode
    /// sets the X and Y zoom separately.
    /// </summary>
    public class Zoom
    {
        #region Private Variables
        /// <summary>
        /// -1 means CurrentZoom is off the ladder, either after clamping, SetZoom or leaving
        /// extent.
        /// </summary>
        private int _zoomIndex;
        private List<double> _zoomValues; 
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the Zoom class.
        /// </summary>
        public Zoom()
        {
            SetZoomValues();
            // Set MinimumZoom and MaximumZoom before zooming, because both start at 0.
            CurrentZoom = 1.0;
            // 1.0 is a ladder literal, so exact equality finds index 23.
            _zoomIndex = _zoomValues.FindIndex(z => z == CurrentZoom);
        } 
        #endregion

        #region Public Members

        /// <summary>
        /// Event handler for when the Zoom values change.
        /// </summary>
        public EventHandler<ZoomChangedEventArgs> ZoomChanged { get; set; }

        /// <summary>
        /// Gets the current zoom.
        /// </summary>
        /// <value>The current zoom.</value>
        public double CurrentZoom { get; private set; }

        /// <summary>
        /// Gets the X axis zoom.
        /// </summary>
        /// <value>The X axis zoom.</value>
        public double XAxisZoom { get; private set; }

        /// <summary>
        /// Gets the Y axis zoom.
        /// </summary>
        /// <value>The Y axis zoom.</value>
        public double YAxisZoom { get; private set; }

        /// <summary>
        /// Gets or sets the maximum zoom allowed.
        /// </summary>
        /// <value>The maximum zoom.</value>
        public double MaximumZoom { get; set; }

        /// <summary>
        /// Gets or sets the minimum zoom allowed.
        /// </summary>
        /// <value>The minimum zoom.</value>
        public double MinimumZoom { get; set; }

        /// <summary>
        /// Gets whether of not we're at the zoom extents.
        /// </summary>
        /// <value><c>true</c> if at extent; otherwise, <c>false</c>.</value>
        public bool AtExtent { get; private set; }

        /// <summary>
        /// Zooms the map in.
        /// </summary>
        public void ZoomIn()
        {
            // Check to see if we're not at extents and not at our max zoom
            if (!AtExtent && CurrentZoom == MaximumZoom)
            {
                return;
            }

            ZoomChangedEventArgs zoomEvent = new ZoomChangedEventArgs
                                                     {
                                                         ZoomingIn = true,
                                                         FromExtent = AtExtent,
                                                         PreviousZoom = CurrentZoom
                                                     };

            // Leaving extent always lands on MinimumZoom, and the next step searches the ladder
            // from there.
            if (AtExtent)
            {// Moving from extents to min zoom
                CurrentZoom = MinimumZoom;
                _zoomIndex = -1;
                AtExtent = false;
            }
            else
            {
                // Skips ladder values within 30% above the current zoom. For example, 4.0 × 1.3 =
                // 5.2, so the next value is 6.25.
                if (_zoomIndex == -1)
                {
                    //Find the next zoom index that is greater than our zoom plus 30% - to correct Zoom to fit.
                    for (int i = 0; i < _zoomValues.Count; i++)
                    {
                        if ((CurrentZoom + (CurrentZoom * 0.30)) < _zoomValues[i])
                        {
                            _zoomIndex = i;
                            break;
                        }
                    }
                }
                else if (_zoomIndex < (_zoomValues.Count - 1))
                {//Zooming in will increase index
                    _zoomIndex++;
                }

                // Leaves the ladder at the clamp, so the next step searches from MaximumZoom.
                if (_zoomIndex == -1 || _zoomValues[_zoomIndex] > MaximumZoom)
                {// Beyond our maximum allowable zoom
                    CurrentZoom = MaximumZoom;
                    _zoomIndex = -1;
                }
                else
                {// Still within our range
                    CurrentZoom = _zoomValues[_zoomIndex];
                }
            }

            // Outside extent mode both axes always match.
            XAxisZoom = YAxisZoom = CurrentZoom;
            
            if (ZoomChanged != null)
            {
                zoomEvent.CurrentZoom = CurrentZoom;
                ZoomChanged(this, zoomEvent);
            }
        }

        /// <summary>
        /// Zooms the map out.
        /// </summary>
        public void ZoomOut()
        {
            // Check to see if we're at extents or at our min zoom
            if (AtExtent || CurrentZoom == MinimumZoom)
            {
                return;
            }

            ZoomChangedEventArgs zoomEvent = new ZoomChangedEventArgs
            {
                ZoomingOut = true,
                PreviousZoom = CurrentZoom
            };

            // Takes the largest ladder value below 70% of the current zoom. For example, 4.0 × 0.7
            // = 2.8, which gives 2.5.
            if (_zoomIndex == -1)
            {
                //Find the next zoom index that is less than our zoom minus 30% - to correct Zoom to fit.
                for (int i = _zoomValues.Count - 1; i >= 0; i--)
                {
                    if ((CurrentZoom - (CurrentZoom * 0.30)) > _zoomValues[i])
                    {
                        _zoomIndex = i;
                        break;
                    }
                }
            }
            else if (_zoomIndex > 0)
            {//Zooming out will decrease index
                _zoomIndex--;
            }

            if (_zoomIndex == -1 || _zoomValues[_zoomIndex] < MinimumZoom)
            {// Beyond our minimum allowable zoom
                CurrentZoom = MinimumZoom;
                _zoomIndex = -1;
            }
            else
            {// Still within our range
                CurrentZoom = _zoomValues[_zoomIndex];
            }

            XAxisZoom = YAxisZoom = CurrentZoom;
            
            if (ZoomChanged != null)
            {
                zoomEvent.CurrentZoom = CurrentZoom;
                ZoomChanged(this, zoomEvent);
            }
        }

        /// <summary>
        /// Sets the zoom to extent.
        /// </summary>
        /// <param name="zoomValueOfXAxis">The zoom value of X axis.</param>
        /// <param name="zoomValueOfYAxis">The zoom value of Y axis.</param>
        public void SetZoomToExtent(double zoomValueOfXAxis, double zoomValueOfYAxis)
        {
            // CurrentZoom and the ladder index stay unchanged. The event carries only ToExtent.
            XAxisZoom = zoomValueOfXAxis;
            YAxisZoom = zoomValueOfYAxis;
            AtExtent = true;

            if (ZoomChanged != null)
            {
                ZoomChanged(this, new ZoomChangedEventArgs(){ToExtent = true});
            }
        }

        /// <summary>
        /// Zooms to the max.
        /// </summary>
        public void ZoomToMax()
        {
            // Makes no change and raises no event when CurrentZoom already equals MaximumZoom.
            if (CurrentZoom != MaximumZoom)
            {
                ZoomChangedEventArgs zoomEvent = new ZoomChangedEventArgs
                {
                    ZoomingIn = true,
                    FromExtent = AtExtent,
                    PreviousZoom = CurrentZoom
                };

                XAxisZoom = YAxisZoom = CurrentZoom = MaximumZoom;
                _zoomIndex = -1;
                AtExtent = false;
                if (ZoomChanged != null)
                {
                    zoomEvent.CurrentZoom = CurrentZoom;
                    ZoomChanged(this, zoomEvent);
                }
            }
        }

        /// <summary>
        /// Sets the zoom to a specified value
        /// </summary>
        /// <param name="zoom">The zoom.</param>
        public void SetZoom(double zoom)
        {
            // Raises no event and applies no clamping.
            CurrentZoom = zoom;
            XAxisZoom = zoom;
            YAxisZoom = zoom;
            AtExtent = false;
            _zoomIndex = -1;
        }
        
        #endregion

        #region Private Methods

        private void SetZoomValues()
        {
            // Must stay in ascending order, because both ladder searches depend on it.
            _zoomValues = new List<double>
                              {
                                  0.001, 0.001142857142857143, 0.0013333333333333333, 0.0016, 0.002, 0.0026666666666666666,
                                  0.004, 0.008, 0.01, 0.011428571428571429, 0.013333333333333334, 0.016, 0.02, 0.02666666666666667,
                                  0.04, 0.08, 0.1, 0.11428571428571428, 0.13333333333333333, 0.16, 0.2, 0.26666666666666666, 0.4,
                                  1.0, 2.5, 3.75, 5.0, 6.25, 7.5, 8.75, 10.0, 12.5, 25.0, 37.5, 50.0, 62.5, 
                                  75.0, 87.5, 100.0, 125.0, 250.0, 375.0, 500.0, 625.0, 750.0, 875.0, 1000.0
                              };
        } 
        #endregion
    }
}
