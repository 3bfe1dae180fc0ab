/*
 * Checks that GPS shapes and markers land on the expected pixels. The first test projects a line,
 * a polygon and a point, zooms the mapper to their combined extent and then sets their screen
 * coordinates. It then asserts their positions, the fill colour and the shift caused by panning.
 * The second test draws markers straight onto a bitmap and checks their bounding rectangles, tap
 * hits and pixel colours.
 */
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using Velviza.Gps;
using Velviza.Gps.Markers;
using Velviza.Gps.Projections;
using Velviza.Gps.Shapes;
using Xunit;

namespace Velviza.Tests.Gps
{
    public class MapTests
    {
        [Fact]
        public void ShapesMapToTheScreenZoomedToTheirExtentAndPan()
        {
            // The corner is the field's south-west corner. East is 200 m away on bearing 90 and
            // north is 100 m away on bearing 0, so the four corners make a 200 by 100 m rectangle.
            var corner = new GpsCoordinate(41.5868, -93.625);
            var east = GreatCircle.GetDestinationCoordinate(corner, 90, 200);
            var north = GreatCircle.GetDestinationCoordinate(corner, 0, 100);
            var northEast = GreatCircle.GetDestinationCoordinate(east, 0, 100);
            var line = new GpsLine(new[] { corner, northEast }, "track");
            var polygon = new GpsPolygon(new[] { corner, east, northEast, north, corner }, "field");
            // Fifty metres north-east of the corner, which lies inside the field.
            var point = new GpsPoint(GreatCircle.GetDestinationCoordinate(corner, 45, 50), "tree");
            var shapes = new Collection<IShape> { line, polygon, point };
            var mapper = new ScreenMapper(new AlbersNorthAmerica(), 400, 300);
            var settings = MapSettings.GetDefaultSettings();
            // Filling is switched on so that the centre-pixel check further down finds the fill
            // colour.
            settings.FillPolygon = true;

            using (var bitmap = new Bitmap(400, 300))
            using (var graphics = Graphics.FromImage(bitmap))
            {
                // The mapper is used in this order: project every shape, zoom to the extent of all
                // of them, then compute screen coordinates.
                foreach (var shape in shapes) mapper.Project(shape);
                mapper.ZoomToExtent(shapes);
                foreach (var shape in shapes) mapper.SetScreenCoordinates(shape, graphics, settings);

                // 200 m wide on a 400 px map, less the 5% margin: about 1.9 px a metre, centred.
                Assert.Equal(1.9, mapper.Zoom, 1);
                // The line runs from the south-west corner to the north-east corner.
                Point southWest = line.ScreenCoordinates[0], farCorner = line.ScreenCoordinates[1];
                // 380 px across 200 m, centred on 400 px, leaves about 10 px each side, so the
                // corners fall near X 10 and X 390.
                Assert.InRange(southWest.X, 5, 20);
                Assert.InRange(farCorner.X, 380, 395);
                // Screen Y grows downward.
                Assert.True(southWest.Y > farCorner.Y, "north is up");
                // 100 m at 1.9 px a metre is 190 px tall, centred on a 300 px height, so the
                // midpoint is near Y 150.
                Assert.InRange((southWest.Y + farCorner.Y) / 2, 145, 155);
                // The line and the polygon start on the same coordinate.
                Assert.Equal(southWest, polygon.ScreenCoordinates[0]);
                Assert.True(point.IsTapOn(point.ScreenCoordinate));
                // A point on the field's north-west corner is drawn on that corner.
                var onCorner = new GpsPoint(north, "post");
                mapper.Project(onCorner);
                mapper.SetScreenCoordinates(onCorner, graphics, settings);
                // Index 3 of the polygon is the north corner; a difference of up to 1 px allows
                // for rounding.
                Assert.InRange(onCorner.ScreenCoordinate.X - polygon.ScreenCoordinates[3].X, -1, 1);
                Assert.InRange(onCorner.ScreenCoordinate.Y - polygon.ScreenCoordinates[3].Y, -1, 1);

                graphics.Clear(Color.White);
                polygon.Draw(settings, graphics);
                // Pixel (200, 150) is the middle of the field, and with these settings the fill
                // there is blue.
                Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(200, 150).ToArgb());

                // Only the line is recomputed afterwards. The test expects panning east by 50 to
                // move it 50 px left and panning north by 40 to move it 40 px down.
                mapper.PanEast(50);
                mapper.PanNorth(40);
                mapper.SetScreenCoordinates(line, graphics, settings);
                Assert.InRange(line.ScreenCoordinates[0].X - southWest.X, -51, -49);
                Assert.InRange(line.ScreenCoordinates[0].Y - southWest.Y, 39, 41);
            }
        }

        [Fact]
        public void MarkersDrawAtTheirScreenCoordinate()
        {
            using (var bitmap = new Bitmap(200, 120))
            using (var graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.White);
                // Bounding rectangle (32, 43) is the coordinate (40, 60) less 8 in X and 17 in Y.
                // The pixel at the coordinate is painted, and the one 2 px below it stays white.
                var current = new CurrentLocationMarker { ScreenCoordinate = new Point(40, 60) };
                current.Draw(graphics);
                // The marker's tip, 8 px in and 17 px down, sits on the coordinate.
                Assert.Equal(new Point(32, 43), current.BoundingRectangle.Location);
                Assert.NotEqual(Color.White.ToArgb(), bitmap.GetPixel(40, 60).ToArgb());
                Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(40, 62).ToArgb());

                graphics.Clear(Color.White);
                // Both markers share X 100; they differ in label position and height.
                using (var left = new FeatureMarker("Base Left", LabelPosition.Bottom) { ScreenCoordinate = new Point(100, 40) })
                using (var right = new FeatureMarker("Top Right", LabelPosition.Top) { ScreenCoordinate = new Point(100, 100) })
                {
                    left.DrawToScreen(graphics);
                    right.DrawToScreen(graphics);
                    Assert.True(left.BoundingRectangle.Right < 120 && left.BoundingRectangle.Left < 60, "label on the left");
                    // The rectangle of the top-labelled marker starts 6 px left of its coordinate,
                    // and a tap 5 px above the coordinate still hits it.
                    Assert.Equal(94, right.BoundingRectangle.Left);
                    Assert.True(right.IsTapOn(new Point(100, 95)));
                }

                // Reads every pixel after both markers are drawn. None may be fuchsia, and at
                // least one must be dark.
                var colours = Enumerable.Range(0, 200).SelectMany(x => Enumerable.Range(0, 120).Select(y => bitmap.GetPixel(x, y))).ToList();
                Assert.DoesNotContain(colours, c => c.ToArgb() == Color.Fuchsia.ToArgb());
                Assert.Contains(colours, c => c.R < 100 && c.G < 100 && c.B < 100);
            }
        }
    }
}
