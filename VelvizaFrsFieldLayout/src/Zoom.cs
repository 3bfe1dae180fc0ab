using System;
using System.Collections.Generic;

namespace Velviza.Frs.FieldLayout
{
    /// <summary>
    /// Stepwise zoom over a fixed ascending table of factors, clamped to MinimumZoom and
    /// MaximumZoom. _zoomIndex is CurrentZoom's position in the table, or -1 after a clamp to a
    /// limit or after leaving extent.
    /// </summary>
    public class Zoom
    {
        private int _zoomIndex;
        private List<double> _zoomValues;

        public Zoom()
        {
            SetZoomValues();

            CurrentZoom = 1;
            // Exact equality finds the entry because the table holds the literal 1, giving index
            // 23.
            _zoomIndex = _zoomValues.FindIndex(z => z == CurrentZoom);
        }

        public EventHandler<ZoomChangedEventArgs> ZoomChanged { get; set; }

        public double CurrentZoom { get; private set; }

        public double XAxisZoom { get; private set; }

        public double YAxisZoom { get; private set; }

        public double MaximumZoom { get; set; }

        public double MinimumZoom { get; set; }

        public bool AtExtent { get; private set; }

        /*
         * Zoom up 30% or by first larger value from zoomValues array
         * if not already at maximum zoom.
         */
        public void ZoomIn()
        {
            //If at maximum zoom and not at extent, do nothing
            if (!AtExtent) 
                if (CurrentZoom == MaximumZoom) 
                    return;

            // Built before CurrentZoom changes, so PreviousZoom holds the value being left.
            // CurrentZoom is filled in just before the event fires.
            var zoomArgs = new ZoomChangedEventArgs
                               {
                                   ZoomingIn = true,
                                   FromExtent = AtExtent,
                                   PreviousZoom = CurrentZoom
                               };

            // if at extent, zoom in at minimum zoom (instead of from the current (extent)zoom).
            if (AtExtent)
            {
                CurrentZoom = MinimumZoom;
                // MinimumZoom need not be a table entry, so the next ZoomIn searches the table
                // from it instead of stepping.
                _zoomIndex = -1;
                AtExtent = false;
            }
            else
            {
                // Calculate new zoom based on array of values
                if (_zoomIndex == -1)
                {
                    // Picks the first entry more than 30% above the current zoom, so a step is
                    // never smaller than that. Example: 2 * 1.3 = 2.6 skips 2.5 and lands on 3.75.
                    for(int i = 0; i < _zoomValues.Count; i++)
                    {
                        //if current + 30% is less than the value at this index then use that as new zoom
                        if (CurrentZoom + CurrentZoom * .30 < _zoomValues[i])
                        {
                            _zoomIndex = i;
                            break;
                        }                   
                    }
                }
                else if (_zoomIndex < _zoomValues.Count - 1)
                {
                    _zoomIndex++;
                }

                // A step past MaximumZoom lands exactly on it and drops the index, so the next
                // ZoomIn returns early.
                if (_zoomIndex == -1 || _zoomValues[_zoomIndex] > MaximumZoom)
                {
                    CurrentZoom = MaximumZoom;
                    _zoomIndex = -1;
                }
                else
                {
                    CurrentZoom = _zoomValues[_zoomIndex];
                }
            }

            // Both axes go back to the uniform zoom, which drops any separate extent factors.
            XAxisZoom = YAxisZoom = CurrentZoom;

            //Throw event for subscribers for any display modifications
            if (ZoomChanged != null)
            {
                zoomArgs.CurrentZoom = CurrentZoom;
                ZoomChanged(this, zoomArgs);
            }
        }

        /*
         * Zoom down 30% or by first smaller value from zoomValues array
         * if not already at minimum zoom or at extent.
         */
        public void ZoomOut()
        {
            //If at extent or at minimum zoom, do nothing
            if (AtExtent)
                return;

            // The comparison is exact, so this returns only when CurrentZoom was set to
            // MinimumZoom itself.
            if(CurrentZoom == MinimumZoom)
                return;

            var zoomArgs = new ZoomChangedEventArgs
            {
                ZoomingOut = true,
                PreviousZoom = CurrentZoom
            };

            // Calculate new zoom based on array of values
            if (_zoomIndex == -1)
            {
                // Searches downward for the largest entry more than 30% below the current zoom.
                // Example: 2 * 0.7 = 1.4 lands on 1.
                for (int i = _zoomValues.Count - 1; i >= 0; i--)
                {
                    //if current - 30% is greater than the value at this index then use that as new zoom
                    if (CurrentZoom - CurrentZoom * .30 > _zoomValues[i])
                    {
                        _zoomIndex = i;
                        break;
                    }
                }
            }
            else if (_zoomIndex > 0)
            {
                _zoomIndex--;
            }

            // if new zoom is below minimum zoom, then use minimum zoom.
            if (_zoomIndex == -1 || _zoomValues[_zoomIndex] < MinimumZoom)
            {
                CurrentZoom = MinimumZoom;
                _zoomIndex = -1;
            }
            else
            {
                CurrentZoom = _zoomValues[_zoomIndex];
            } 
        
            //Set X/Y zoom and throw event for any display modifications
            XAxisZoom = YAxisZoom = CurrentZoom;

            if (ZoomChanged != null)
            {
                zoomArgs.CurrentZoom = CurrentZoom;
                ZoomChanged(this, zoomArgs);
            }
        }

        /// <summary>
        /// Stores separate X and Y factors but leaves CurrentZoom and _zoomIndex as they were.
        /// Until the extent is left, ZoomOut is ignored and ZoomIn restarts from MinimumZoom. The
        /// event carries only ToExtent, with no zoom values.
        /// </summary>
        public void SetZoomToExtent(double zoomValueOfXAxis, double zoomValueOfYAxis)
        {
            XAxisZoom = zoomValueOfXAxis;
            YAxisZoom = zoomValueOfYAxis;
            AtExtent = true;

            if (ZoomChanged != null)
                ZoomChanged(this, new ZoomChangedEventArgs { ToExtent = true });
        }

        public void ZoomToMax()
        {
            // Also runs at extent when CurrentZoom already equals MaximumZoom, so leaving extent
            // always fires the event.
            if (AtExtent || (CurrentZoom != MaximumZoom))
            {
                var zoomArgs = new ZoomChangedEventArgs
                                   {
                                       ZoomingIn = true,
                                       FromExtent = AtExtent,
                                       PreviousZoom = CurrentZoom
                                   };
                XAxisZoom = YAxisZoom = CurrentZoom = MaximumZoom;
                _zoomIndex = -1;
                AtExtent = false;
                //Throw event for subscribers for any display modifications
                if (ZoomChanged != null)
                {
                    zoomArgs.CurrentZoom = CurrentZoom;
                    ZoomChanged(this, zoomArgs);
                }
            }
        }

        /// <summary>
        /// Sets the zoom without firing the event
        /// </summary>
        /// <param name="zoom">The zoom.</param>
        public void SetZoom(double zoom)
        {
            CurrentZoom = zoom;
            _zoomIndex = _zoomValues.FindIndex(z => z == zoom);
            XAxisZoom = zoom;
            YAxisZoom = zoom;
            AtExtent = false;
        }

        /// <summary>
        /// The entries must stay in ascending order, because both searches and the one-step moves
        /// rely on it. Entries below 1 mirror those above as reciprocals, for example 1/2.5 and
        /// 1/.4 = 2.5.
        /// </summary>
        private void SetZoomValues()
        {
            _zoomValues = new List<double>();
            _zoomValues.Add((double)1 / 1000);
            _zoomValues.Add((double)1 / 875);
            _zoomValues.Add((double)1 / 750);
            _zoomValues.Add((double)1 / 625);
            _zoomValues.Add((double)1 / 500);
            _zoomValues.Add((double)1 / 375);
            _zoomValues.Add((double)1 / 250);
            _zoomValues.Add((double)1 / 125);
            _zoomValues.Add((double)1 / 100);
            _zoomValues.Add((double)1 / 87.5);
            _zoomValues.Add((double)1 / 75);
            _zoomValues.Add((double)1 / 62.5);
            _zoomValues.Add((double)1 / 50);
            _zoomValues.Add((double)1 / 37.5);
            _zoomValues.Add((double)1 / 25);
            _zoomValues.Add((double)1 / 12.5);
            _zoomValues.Add((double)1 / 10);
            _zoomValues.Add((double)1 / 8.75);
            _zoomValues.Add((double)1 / 7.5);
            _zoomValues.Add((double)1 / 6.25);
            _zoomValues.Add((double)1 / 5);
            _zoomValues.Add((double)1 / 3.75);
            _zoomValues.Add((double)1 / 2.5);
            _zoomValues.Add(                1);
            _zoomValues.Add((double)1 / .4);
            _zoomValues.Add((double)3.75);
            _zoomValues.Add((double)5);
            _zoomValues.Add((double)6.25);
            _zoomValues.Add((double)7.5);
            _zoomValues.Add((double)8.75);
            _zoomValues.Add((double)10);
            _zoomValues.Add((double)12.5);
            _zoomValues.Add((double)25);
            _zoomValues.Add((double)37.5);
            _zoomValues.Add((double)50);
            _zoomValues.Add((double)62.5);
            _zoomValues.Add((double)75);
            _zoomValues.Add((double)87.5);
            _zoomValues.Add((double)100);
            _zoomValues.Add((double)125);
            _zoomValues.Add((double)250);
            _zoomValues.Add((double)375);
            _zoomValues.Add((double)500);
            _zoomValues.Add((double)625);
            _zoomValues.Add((double)750);
            _zoomValues.Add((double)875);
            _zoomValues.Add((double)1000);
        }
    }
}
