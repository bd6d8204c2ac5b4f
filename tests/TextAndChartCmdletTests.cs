/*
 * These tests run the text box, text block and chart series cmdlets as short scripts through
 * Site.Run. They check the property values and defaults each cmdlet writes, reading them through
 * Site.Prop, which returns the first value stored under a key. The chart tests also check how
 * piped objects become data points and how Out-PBChart wraps its series in a chart.
 */
using System.Linq;
using PoshBoard.UIClasses;
using Xunit;

namespace PoshBoard.Tests
{
    /// <summary>New-PBTextBox, New-PBTextBlock, New-PBChartSerie, Out-PBChartSerie, Out-PBChart.</summary>
    public class TextAndChartCmdletTests
    {
        [Fact]
        public void NewPBTextBoxWritesEveryKeyTheClientReads()
        {
            PBElement box = Site.Run("New-PBTextBox -Name T -Text 'hi' -FontSize 12 -TextWrapping Wrap -ForeGround Red -AcceptReturn $false");

            Assert.Equal(("TextBox", "T"), (box.Type, box.Name));
            // Parameters that were not passed get defaults: Left/Top alignment, Auto scroll bars
            // and a DarkBlue background. -AcceptReturn $false overrides its default.
            Assert.Equal(new object[] { false, 12, "hi", "Left", "Top", "Wrap", "Auto", "Auto", "Red", "DarkBlue" },
                new[] { "AcceptReturn", "FontSize", "Text", "TextHorizontalAlignment", "TextVerticalAlignment", "TextWrapping",
                        "HorizontalScrollBarVisibility", "VerticalScrollBarVisibility", "ForeGround", "BackGround" }.Select(k => Site.Prop(box, k)));
            // A TextChanged event is attached even though the script passed none.
            Assert.Equal("TextChanged", box.Events.Single().Name);
        }

        [Fact]
        public void NewPBTextBlockWritesItsText()
        {
            PBElement block = Site.Run("New-PBTextBlock -Text 'note' -TextAlignment Center -Row 2");

            Assert.Equal("TextBlock", block.Type);
            // No -Name is given, so the name is generated. Only its "TextBlock__" prefix is fixed,
            // so only the prefix is checked.
            Assert.StartsWith("TextBlock__", block.Name);
            Assert.Equal(2, block.Row);
            // An unset FontSize is 0, and the foreground defaults to White.
            Assert.Equal(new object[] { "note", 0, "Center", "Wrap", "White" },
                new[] { "Text", "FontSize", "TextAlignment", "TextWrapping", "ForeGround" }.Select(k => Site.Prop(block, k)));
        }

        [Fact]
        public void NewPBChartSerieIsReadyForDataPoints()
        {
            PBElement chart = Site.Run(@"
$chart = New-PBChart
Add-PBChartSeries $chart @((New-PBChartSerie -Name S -LegendText L -RenderAs Pie -LineThickness 2 -LineStyle Dashed -Color Red -FontSize 10))
$chart");

            PBChartSerie serie = chart.ChartSeries.Single();
            Assert.Equal(("S", "L", "Pie", 2, "Dashed", "Red", 10), (serie.Name, serie.LegendText, serie.RenderAs, serie.LineThickness, serie.LineStyle, serie.Color, serie.FontSize));
            // A new series starts with an empty DataPoints list.
            Assert.Empty(serie.DataPoints);
        }

        [Fact]
        public void OutPBChartSerieMakesOnePointPerPipedObject()
        {
            // The first positional argument names the label property and the second names the
            // value. The string '4.5' becomes the double 4.5.
            PBElement chart = Site.Run(@"
$serie = [pscustomobject]@{ Month = 'Jan'; Sales = 3 }, [pscustomobject]@{ Month = 'Feb'; Sales = '4.5' } | Out-PBChartSerie Month Sales -Name S -RenderAs Line
$chart = New-PBChart
Add-PBChartSeries $chart @($serie)
$chart");

            PBChartSerie serie = chart.ChartSeries.Single();
            Assert.Equal(("S", "Line"), (serie.Name, serie.RenderAs));
            Assert.Equal(new[] { ("Jan", 3.0), ("Feb", 4.5) }, serie.DataPoints.Select(p => (p.Name, p.Value)));
        }

        [Fact]
        public void OutPBChartWrapsThePipedSeriesInAChart()
        {
            PBElement chart = Site.Run("[pscustomobject]@{ Month = 'Jan'; Sales = 3 } | Out-PBChart Month Sales -Name C -Title T -Row 1");

            Assert.Equal(("Chart", "C", 1), (chart.Type, chart.Name, chart.Row));
            // Out-PBChart writes exactly these property keys, in this order.
            Assert.Equal(new[] { "Title", "xAxisLabel", "yAxisLabel", "Theme", "AnimationEnabled", "ScrollingEnabled", "FontSize", "View3D", "AddMode", "MinValue", "MaxValue", "Interval" },
                chart.Properties.Keys);
            Assert.Equal("T", Site.Prop(chart, "Title"));
            Assert.Equal(("Jan", 3.0), (chart.ChartSeries.Single().DataPoints.Single().Name, chart.ChartSeries[0].DataPoints[0].Value));
        }
    }
}
