using System.Collections.ObjectModel;
using System.Drawing;
using Velviza.Gps.Projections;
using Velviza.Gps.Shapes;

namespace Velviza.Gps {
    /// <summary>
    /// The ScreenMapper provides all of the projection and screen mapping functionality for the program.
    /// </summary>
    public sealed class ScreenMapper {
        readonly IProjector _projector;
        Point _mapCenter;
        int _mapHeight;
        int _mapWidth;
        int _viewableWidth;
        int _viewableHeight;
        PointD _projectedCenter;

        GpsCoordinate _centerCoordinate;


        /// <summary>
        /// The map size is set before centering on the projector origin; Zoom starts at 1, i.e. one
        /// projected unit per pixel.
        /// </summary>
        public ScreenMapper(IProjector projector, int mapWidth, int mapHeight) {
            _projector = projector;

            SetMapSize(mapWidth, mapHeight);
            SetCenterPoint(_projector.Origin);
            Zoom = 1;
        }

        #region Properties
        public double Zoom { get; set; }

        public double Rotation { get; set; }

        public Point MapCenter {
            get { return _mapCenter; }
        }

        public int MapHeight {
            get { return _mapHeight; }
        }

        public int MapWidth {
            get { return _mapWidth; }
        }

        public GpsCoordinate CenterCoordinate {
            get { return _centerCoordinate; }
        }

        public IProjector Projector {
            get { return _projector; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Sets the size of the map.
        /// </summary>
        public void SetMapSize(int mapWidth, int mapHeight) {
            // Viewable size is reset to the whole map; call SetViewableAreaSize afterwards when
            // the window is smaller.
            _mapHeight = _viewableHeight = mapHeight;
            _mapWidth = _viewableWidth = mapWidth;

            // Integer division: a 501 by 301 map centers at (250, 150).
            _mapCenter = new Point(_mapWidth / 2, _mapHeight / 2);
        }

        /// <summary>
        /// Sets the size of the viewable area.
        /// </summary>
        public void SetViewableAreaSize(int viewableWidth, int viewabldHeight) {
            //Viewable area is for when the display window is smaller than the actual map.
            _viewableWidth = viewableWidth;
            _viewableHeight = viewabldHeight;
        }

        /// <summary>
        /// Zooms to the extent of all of the shapes in the shapes collection.
        /// </summary>
        public void ZoomToExtent(Collection<IShape> shapes) {
            //Top extent mark.
            int northMostPosition = 0;

            //Left extent mark.
            int westMostPosition = 0;

            //Right extent mark.
            int eastMostPosition = 0;

            //Bottom extent mark.
            int southMostPosition = 0;

            // Zero is used as "not yet set", so a real extent edge at exactly 0 is replaced by the
            // next shape's edge. With no shapes all marks stay 0 and the zoom defaults to 1.
            foreach ( IShape shape in shapes ) {
                Rectangle extent = shape.GetExtent();

                if ( westMostPosition == 0 || extent.Left < westMostPosition ) {
                    //This point extends further west than any of the other points.
                    westMostPosition = extent.Left;
                }

                if ( eastMostPosition == 0 || extent.Right > eastMostPosition ) {
                    //This point extends further east than any of the other points.
                    eastMostPosition = extent.Right;
                }

                if ( northMostPosition == 0 || extent.Top < northMostPosition ) {
                    //This point extends further north than any of the other points.
                    northMostPosition = extent.Top;
                }

                if ( southMostPosition == 0 || extent.Bottom > southMostPosition ) {
                    //This point extends further south than any of the other points.
                    southMostPosition = extent.Bottom;
                }
            }

            //This is the width of our extents.
            int extentWidth = (eastMostPosition - westMostPosition);

            //This is the height of our extents.
            int extentHeight = (southMostPosition - northMostPosition);

            // The larger extent dimension drives the zoom. Example: viewable width 800, extent 400
            // by 300 gives 2.0, then 1.9 after the 5% margin below.
            if ( extentWidth > 0 && extentWidth >= extentHeight ) {
                //The zoom will be based on the width of the extents.
                Zoom = (double)_viewableWidth / extentWidth;
            }
            else if ( extentHeight > 0 ) {
                //The zoom will be based on the height of the extents.
                Zoom = (double)_viewableHeight / extentHeight;
            }
            else {
                //Default the zoom.
                Zoom = 1;
            }

            //Subtract 5% for space aesthetics.
            Zoom -= (Zoom * 0.05);

            //Calculate the center of the new extents.
            PointD centerPoint = new PointD( westMostPosition + ( extentWidth / 2 ),
                                             northMostPosition + ( extentHeight / 2 ) );
            // Set the center point.
            SetCenterPoint(centerPoint);
        }

        /// <summary>
        /// Sets the map's center to the desired projected coordinate.
        /// </summary>
        /// <param name="centerPoint">A projected <see cref="PointD"/>.</param>
        public void SetCenterPoint(PointD centerPoint) {
            _projectedCenter = centerPoint;

            _centerCoordinate = _projector.GetGpsCoordinate(centerPoint.X, centerPoint.Y);
        }

        /// <summary>
        /// The projected center is derived from the coordinate so both center fields stay
        /// consistent.
        /// </summary>
        public void SetCenterPoint(GpsCoordinate gpsCoordinate) {
            double xCoordinate = _projector.GetXCoordinate(gpsCoordinate);
            double yCoordinate = _projector.GetYCoordinate(gpsCoordinate);
            _projectedCenter = new PointD(xCoordinate, yCoordinate);
            _centerCoordinate = gpsCoordinate;
        }

        /// <summary>
        /// Projects a shape into its projected form.
        /// </summary>
        /// <param name="shape">A <see cref="IShape"/> instance.</param>
        public void Project(IShape shape) {
            shape.Project(_projector);
        }

        /// <summary>
        /// Sets the screen coordinates of the shape passed.
        /// </summary>
        public void SetScreenCoordinates(IShape shape, Graphics graphics, MapSettings mapSettings) {
            // Screen coordinates must be set before the bounding and label rectangles, which are
            // computed from them.
            shape.SetScreenCoordinates(_projectedCenter, _mapCenter, Zoom, Rotation);
            shape.SetBoundingRectangle(mapSettings);
            shape.SetLabelRectangle(graphics);
        }

        /// <summary>
        /// Pans the map's viewport this distance to the west.
        /// </summary>
        /// <param name="meters">Distance to move.</param>
        public void PanWest(double meters) {
            // The sign is dropped so direction comes only from the method; the distance is divided
            // by Zoom, so at zoom 2 a pan of 100 moves the center 50 projected units.
            if ( meters < 0 ) meters = -meters;
            meters = meters / Zoom;
            SetCenterPoint(new PointD(_projectedCenter.X - meters, _projectedCenter.Y));
        }

        /// <summary>
        /// Pans the map's viewport this distance to the east.
        /// </summary>
        /// <param name="meters">Distance to move.</param>
        public void PanEast(double meters) {
            if ( meters < 0 ) meters = -meters;
            meters = meters / Zoom;
            SetCenterPoint(new PointD(_projectedCenter.X + meters, _projectedCenter.Y));
        }

        /// <summary>
        /// Pans the map's viewport this distance North.
        /// </summary>
        /// <param name="meters">Distance to move.</param>
        public void PanNorth(double meters) {
            if ( meters < 0 ) meters = -meters;
            meters = meters / Zoom;
            // Projected Y grows northward, so north adds and south subtracts.
            SetCenterPoint(new PointD(_projectedCenter.X, _projectedCenter.Y + meters));
        }

        /// <summary>
        /// Pans the map's viewport this distance South.
        /// </summary>
        /// <param name="meters">Distance to move.</param>
        public void PanSouth(double meters) {
            if ( meters < 0 ) meters = -meters;
            meters = meters / Zoom;
            SetCenterPoint(new PointD(_projectedCenter.X, _projectedCenter.Y - meters));
        }
        #endregion
    }
}
