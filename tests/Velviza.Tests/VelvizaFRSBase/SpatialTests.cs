/*
 * Exercises the spatial map. SpatialLogic's grid cache places plots into cells with a text, a
 * style and a validity flag, and SpatialLogic also builds the zoom table. FieldMapper asks for
 * each plot's text and style through its RequestData event while drawing, and converts screen
 * points back into plots. The second test draws into an off-screen 200x200 bitmap and counts
 * RequestData calls to compare how many plots each zoom level draws.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Velviza.FRS.Base.GuiLogic;
using Velviza.FRS.Base.Spatial;
using Velviza.Frs.Database.Data;
using Xunit;

namespace Velviza.Tests.Base
{
    public class SpatialTests
    {
        [Fact]
        public void GridCacheHoldsEachPlotsTextAndStyleInItsCell()
        {
            var logic = new SpatialLogic();
            SpatialGridCache[][] cache;
            // A map of 3 ranges by 4 rows gives 3 grid rows of 4 cells, indexed
            // cache[gridRow][column].
            logic.InitializeCacheArray(out cache, 3, 4);
            // The last argument is the range count used to flip ranges: range r lands in grid row
            // 3 - r, so range 1 is grid row 2 and range 3 is grid row 0. Row r lands in column r -
            // 1.
            logic.SetCellCacheData(new PlotPosition(1, 1), "101", Plot.Status.Unvisited, cache, 3);
            logic.SetCellCacheData(new PlotPosition(3, 4), "304", Plot.Status.NonActive, cache, 3);
            logic.SetCellCacheData(new PlotPosition(2, 2), "202", Plot.Status.Data, cache, 3);

            // Range 1 is the bottom grid row, row 1 the first column.
            Assert.Equal("101", cache[2][0].Text);
            // Unvisited plots get the Filler style, Data plots the Default style, and NonActive
            // plots the NonActive style.
            Assert.Equal((byte)SpatialLogic.PlotStyle.Filler, cache[2][0].StyleId);
            Assert.Equal((byte)SpatialLogic.PlotStyle.NonActive, cache[0][3].StyleId);
            Assert.Equal((byte)SpatialLogic.PlotStyle.Default, cache[1][1].StyleId);
            // Invalidating one plot clears only its own cell's Valid flag; the other cells stay
            // valid.
            logic.InvalidateCacheItem(new PlotPosition(3, 4), 3, ref cache);
            Assert.False(cache[0][3].Valid);
            Assert.True(cache[2][0].Valid);
            // The reverse conversion with 3 ranges: grid row 0 is range 3, and column 3 is row 4.
            Assert.Equal(new PlotPosition(3, 4), new PlotPosition(logic.GridRowToPlotRange(0, 3), logic.GridColumnToPlotRow(3)));

            List<int> zooms;
            int zoom;
            // For 3 ranges by 4 rows in a 200x150 area, the starting zoom is 50. The zoom list
            // begins 35, 45, 50, 55 and ends at 150.
            logic.SetZoomValues(3, 4, 200, 150, out zooms, out zoom);
            Assert.Equal(50, zoom);
            Assert.Equal(new[] {35, 45, 50, 55}, zooms.Take(4));
            Assert.Equal(150, zooms.Last());
        }

        [Fact]
        public void FieldMapperDrawsSelectsZoomsAndPans()
        {
            var requested = new List<PlotPosition>();
            int invalidated = 0;
            using (var mapper = new FieldMapper(200, 200, 1, new MapSize(10, 10), 10, 10, 100, 100))
            {
                // MapInvalidated is assigned as a delegate rather than subscribed with +=, so it
                // replaces any earlier handler.
                mapper.MapInvalidated = (s, e) => invalidated++;
                mapper.RequestData += (s, e) =>
                                      {
                                          requested.Add(e.PlotPosition);
                                          // The handler must fill in the style and text of each
                                          // plot the mapper asks for while drawing.
                                          e.PlotData.PlotStyle = PlotStyle.Data;
                                          e.PlotData.Text = e.PlotPosition.ToString();
                                      };
                mapper.CreateGrid();
                Assert.True(invalidated > 0);
                using (var bitmap = new Bitmap(200, 200))
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    mapper.DrawFieldMap(graphics);
                    Assert.Contains(new PlotPosition(1, 1), requested);
                    // At the first zoom only part of the 10x10 map is drawn, so the far corner
                    // 10,10 is never requested.
                    Assert.DoesNotContain(new PlotPosition(10, 10), requested);

                    // Range 1 is drawn at the bottom, so a point near the bottom-left corner of
                    // the 200-pixel-high area hits plot 1,1.
                    Assert.Equal(new PlotPosition(1, 1), mapper.SelectPlot(new Point(10, 190)));
                    Assert.Equal(new PlotPosition(1, 1), mapper.SelectedPlot);
                    // Moving up raises the range and moving right raises the row, taking the
                    // selection from 1,1 to 2,2.
                    mapper.MoveSelectedPlotUpOne();
                    mapper.MoveSelectedPlotRightOne();
                    Assert.Equal(new PlotPosition(2, 2), mapper.SelectedPlot);

                    int drawnBefore = requested.Count;
                    mapper.DrawFieldMap(graphics);
                    int plotsAtFirstZoom = requested.Count - drawnBefore;
                    // Zooming in draws fewer plots, and zooming back out restores exactly the
                    // first count.
                    mapper.ZoomIn();
                    drawnBefore = requested.Count;
                    mapper.DrawFieldMap(graphics);
                    Assert.True(requested.Count - drawnBefore < plotsAtFirstZoom);
                    mapper.ZoomOut();
                    drawnBefore = requested.Count;
                    mapper.DrawFieldMap(graphics);
                    Assert.Equal(plotsAtFirstZoom, requested.Count - drawnBefore);

                    // Panning by 1000 pixels stops at the map edge, so panning down and left
                    // returns the bottom-left corner to 1,1. Panning up then shows a higher range
                    // while the row stays 1.
                    mapper.PanDown(1000);
                    mapper.PanLeft(1000);
                    Assert.Equal(new PlotPosition(1, 1), mapper.SelectPlot(new Point(10, 190)));
                    mapper.PanUp(1000);
                    PlotPosition afterPan = mapper.SelectPlot(new Point(10, 190));
                    Assert.True(afterPan.Range > 1);
                    Assert.Equal(1, afterPan.Row);
                }
            }
        }
    }
}
