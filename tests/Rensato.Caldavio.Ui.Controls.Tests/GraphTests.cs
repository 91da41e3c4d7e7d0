/*
 * Checks that EnhancedGraph and PieGraph repaint and redraw as series values change. A series
 * stays linked to a graph only while it is in SeriesCollection, bar and line modes draw each
 * series in its own colour, and pie slices follow the series that have a value. Colour checks go
 * through Pixels.Shows, which renders the control to a bitmap.
 */
using System.ComponentModel;
using System.Drawing;
using Xunit;

namespace Rensato.Caldavio.Ui.Controls.Tests
{
    public class GraphTests
    {
        /// <summary>
        /// Values are added one at a time through Items, the same path that later additions in the
        /// tests take.
        /// </summary>
        private static Series MakeSeries(string title, Color color, params double[] values)
        {
            var series = new Series(title) { Color = color };
            foreach (double value in values)
                series.Items.Add(value);
            return series;
        }

        [Fact]
        public void ValuesAddedToASeriesRepaintTheGraphAndSizeItsLabels()
        {
            var graph = new EnhancedGraph { Size = new Size(400, 300) };
            var series = MakeSeries("Visitors", Color.Red);
            graph.SeriesCollection.Add(series);
            using (Ui.Show(graph))
            {
                int repaints = 0;
                graph.Invalidated += (s, e) => repaints++;
                series.Items.Add(12);
                series.Items.Add(30);
                // Each added value repaints the graph at least once, and the X axis gets one label
                // per value, 2 here.
                Assert.True(repaints >= 2);
                Assert.Equal(2, graph.XAxisLabels.Count);
                Assert.True(Pixels.Shows(graph, Color.Red));

                // Once the series is removed from the collection it no longer triggers repaints,
                // so adding 7 leaves the count at 0.
                graph.SeriesCollection.Remove(series);
                repaints = 0;
                series.Items.Add(7);
                Assert.Equal(0, repaints);
            }
        }

        [Fact]
        public void BarAndLineGraphsDrawEverySeriesInItsColour()
        {
            var graph = new EnhancedGraph { Size = new Size(400, 300) };
            using (Ui.Show(graph))
            {
                Assert.False(Pixels.Shows(graph, Color.Red));
                graph.SeriesCollection.Add(MakeSeries("In", Color.Red, 10, 40, 25));
                graph.SeriesCollection.Add(MakeSeries("Out", Color.Blue, 5, 20, 35));
                Assert.True(Pixels.Shows(graph, Color.Red));
                Assert.True(Pixels.Shows(graph, Color.Blue));

                graph.GraphType = GraphType.Line;
                Assert.True(Pixels.Shows(graph, Color.Blue));
                // Setting Pie on an EnhancedGraph yields Bar, neither Pie nor the previous Line.
                graph.GraphType = GraphType.Pie;
                Assert.Equal(GraphType.Bar, graph.GraphType);

                graph.ShowValueLabel = true;
                graph.HighlightValue = true;
                var properties = TypeDescriptor.GetProperties(graph);
                // Once both flags are set to true they report ShouldSerializeValue, so a designer
                // would write them out.
                Assert.True(properties["ShowValueLabel"].ShouldSerializeValue(graph));
                Assert.True(properties["HighlightValue"].ShouldSerializeValue(graph));

                // Both series hold three values, which gives three X-axis labels; clearing the
                // series removes every label.
                Assert.Equal(3, graph.XAxisLabels.Count);
                graph.SeriesCollection.Clear();
                Assert.Empty(graph.XAxisLabels);
            }
        }

        [Fact]
        public void PieGraphDrawsASlicePerSeriesWithAValue()
        {
            var pie = new PieGraph { Size = new Size(400, 300), Title = "Share" };
            pie.SeriesCollection.Add(MakeSeries("Male", Color.Red, 30));
            pie.SeriesCollection.Add(MakeSeries("Female", Color.Blue, 10));
            using (Ui.Show(pie))
            {
                Assert.True(Pixels.Shows(pie, Color.Red));
                Assert.True(Pixels.Shows(pie, Color.Blue));
                // Legends are hidden before the check, so the missing blue shows that the Female
                // series, now left without values, gets no slice.
                pie.ShowLegends = false;
                pie.SeriesCollection[1].Items.Remove(10);
                Assert.False(Pixels.Shows(pie, Color.Blue));
            }
        }
    }
}
