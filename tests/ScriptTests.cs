/*
 * These tests run PowerShell widget scripts through Site.Run and check the PBElement tree that
 * comes back. Site.Run first opens a fresh temporary site folder and signed-in user, then calls
 * PowerShellService.GeneratePBElement. The tests cover several kinds of script output: element
 * trees, plain strings and other objects, errors, #BYPASS# blocks, runspace cleanup and
 * impersonation. Other tests pin how the layout, input, chart and data grid cmdlets fill
 * Properties, Content, Events, ChartSeries and GridColumns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using PoshBoard.UIClasses;
using Xunit;

namespace PoshBoard.Tests
{
    /// <summary>Widget scripts run through PowerShellService.GeneratePBElement (S1-S6).</summary>
    public class ScriptTests
    {
        [Fact]
        public void ScriptThatWritesATreeComesBackAsThatTree()
        {
            // The script's last expression, $grid, is its output, and the service returns it as
            // the root element with the three children added by Add-PBItem.
            PBElement grid = Site.Run(@"
$grid = New-PBGrid -Name Main -Columns @('1*', 100)
$box = New-PBTextBox -Name Out -Text 'start'
$button = New-PBButton -Name Go -Text 'Go' -Column 1
Add-PBEvent $button -Name Click -Script 'Get-Date' -Target $box -References @($box)
$chart = New-PBChart -Name Sales
$serie = New-PBChartSerie -Name Q1
Add-PBDataPoint $serie -Name Jan -Value 3
Add-PBChartSeries $chart @($serie)
Add-PBItem $grid @($box, $button, $chart)
$grid");

            Assert.Equal("Grid", grid.Type);
            // Columns keeps each value's own type: the string '1*' and the integer 100 are stored
            // as given.
            Assert.Equal(new object[] { "1*", 100 }, grid.Properties["Columns"]);
            Assert.Equal(new[] { "Out", "Go", "Sales" }, grid.Content.Select(e => e.Name));
            PBEvent click = grid.Content[1].Events.Single();
            // Target and Source come back as element names, not objects. The target $box becomes
            // "Out", and the source is the element the event was added to, the button "Go".
            Assert.Equal(("Click", "Get-Date", "Out", "Go"), (click.Name, click.Script, click.Target, click.Source));
            Assert.Equal(new[] { "Out" }, click.References);
            PBDataPoint jan = grid.Content[2].ChartSeries.Single().DataPoints.Single();
            // The script passes the integer 3, but Value holds a double, so the expected value is
            // 3.0.
            Assert.Equal(("Jan", 3.0), (jan.Name, jan.Value));
        }

        [Fact]
        public void StringOutputBecomesTheDirectOutputTextBox()
        {
            // A bare string is not an element, so the service wraps it in a TextBox named
            // DirectOutput.
            PBElement box = Site.Run("'hello'");

            Assert.Equal(("TextBox", "DirectOutput"), (box.Type, box.Name));
            Assert.Equal("hello", Site.Prop(box, "Text"));
            // Site.Prop reads the first value in the property's list, so this is a boolean true,
            // not a string.
            Assert.Equal(true, Site.Prop(box, "AcceptReturn"));
        }

        [Theory]
        [InlineData("@{ Answer = 42 }")]
        [InlineData("[pscustomobject]@{ Answer = 42 }")]
        public void OtherOutputBecomesItsOutStringText(string code)
        {
            // A hashtable and a pscustomobject both end up as text. Only the key and the value are
            // checked, because the exact layout of that text is not fixed here.
            PBElement box = Site.Run(code);

            Assert.Equal("TextBox", box.Type);
            Assert.Contains("Answer", (string)Site.Prop(box, "Text"));
            Assert.Contains("42", (string)Site.Prop(box, "Text"));
        }

        [Theory]
        [InlineData("throw 'widget failed'", "widget failed")]
        [InlineData("New-PBDataGrid -Columns @('a', 'b') -ColumnsType @('string', 'double', 'date')", "ColumnsType number doesn't match Columns number")]
        [InlineData("New-PBDataGrid -Columns @('a', 'b') -ColumnsType string -ColumnsWidth @(1, 2, 3)", "ColumnsWidth number doesn't match columns number")]
        [InlineData("[pscustomobject]@{ Month = 'Jan' } | Out-PBChart Month Sales", "Object reference not set")]
        public void FailuresComeBackAsErrorElements(string code, string message)
        {
            // Thrown exceptions and cmdlet validation failures do not escape Run. Each becomes an
            // element of Type "ERROR" with the message in Name. In the last case, the piped object
            // has no Sales property.
            PBElement error = Site.Run(code);

            Assert.Equal("ERROR", error.Type);
            Assert.Contains(message, error.Name);
        }

        [Fact]
        public void EachRunClosesItsRunspace()
        {
            // Counts the runspaces that are in the Opened state, as seen from inside the script.
            string opened = "@(Get-Runspace | Where-Object { $_.RunspaceStateInfo.State -eq 'Opened' }).Count";

            // Both runs must report the same count. If a run left its runspace open, the second
            // run would see one more than the first.
            Assert.Equal(Site.Prop(Site.Run(opened), "Text"), Site.Prop(Site.Run(opened), "Text"));
        }

        [Fact]
        public void BypassBlocksAreCutBeforeTheScriptRuns()
        {
            // Everything between the two markers is removed before the script runs, so the throw
            // never executes and only 'kept' is output.
            PBElement box = Site.Run("#BYPASS# throw 'never' #BYPASS#'kept'");

            Assert.Equal("kept", Site.Prop(box, "Text"));
        }

        [Fact]
        public void ImpersonationRunsTheScriptAsTheSignedInUserAndEndsAfterIt()
        {
            // Asks the WindowsIdentity type from the PoshBoard.Stubs assembly, the same type that
            // Site builds the signed-in user with.
            const string whoAmI = "[System.Security.Principal.WindowsIdentity, PoshBoard.Stubs]::GetCurrent().Name";

            // With impersonation on, the script sees the user that Site.Open signs in by default.
            Assert.Equal("alice", Site.Prop(Site.Run(whoAmI, true), "Text"));
            // After the run, the current identity is the process user again, and the run without
            // impersonation also sees that user.
            Assert.Equal(Environment.UserName, WindowsIdentity.GetCurrent().Name);
            Assert.Equal(Environment.UserName, Site.Prop(Site.Run(whoAmI, false), "Text"));
        }

        [Fact]
        public void LayoutCmdletsNestElements()
        {
            // Items are nested three ways: Add-PBItem on a tab, Add-PBItem on the dashboard, and
            // -Content on the cover flow.
            PBElement dash = Site.Run(@"
$dash = New-PBDashBoard -Name Dash -MaxColumns 2 -MaxRows 1
$tab = New-PBTab -Name Tabs -FontSize 12
Add-PBItem $tab @((New-PBFlipBook -Name Book -Row 1))
$cover = New-PBCoverFlow -Name Cover -Content @((New-PBElement -Name Plain -Type TextBlock))
Add-PBItem $dash @($tab, $cover)
$dash");

            Assert.Equal(("Dashboard", 2, 1), (dash.Type, Site.Prop(dash, "MaxColumns"), Site.Prop(dash, "MaxRows")));
            PBElement tab = dash.Content[0], cover = dash.Content[1];
            Assert.Equal(("Tab", 12), (tab.Type, Site.Prop(tab, "FontSize")));
            // -Row is stored on the element's own Row, not in Properties.
            Assert.Equal(("Book", "FlipBook", 1), (tab.Content[0].Name, tab.Content[0].Type, tab.Content[0].Row));
            Assert.Equal(("CoverFlow", "Plain", "TextBlock"), (cover.Type, cover.Content[0].Name, cover.Content[0].Type));
            // A bare New-PBElement still gets these five property keys, and Assert.Equal checks
            // their order as well.
            Assert.Equal(new[] { "Background", "FontSize", "Text", "TextAlignment", "TextWrapping" }, cover.Content[0].Properties.Keys);
        }

        [Fact]
        public void InputCmdletsCarryTheirItemsAndEvents()
        {
            PBElement grid = Site.Run(@"
$target = New-PBTextBox -Name T
$combo = New-PBComboBox -Name C -Items @('a', 'b') -SelectionChanged (New-PBEvent -Target $target -Script 'x' -References @('C'))
$list = New-PBListBox -Name L -Items @('z') -FontSize 9
$button = New-PBButton -Name B -Click (New-PBEvent -Name Click -Target 'T' -Script 'y') -LivePlay
$lists = 'L1', 'L2' | New-PBListBox -Items @('z') -TextAlignment Left
$combos = 'C1', 'C2' | New-PBComboBox -Items @('a') -TextAlignment Left
New-PBGrid -Content @($target, $combo, $list, $button, $lists[1], $combos[1])");

            PBElement combo = grid.Content[1], list = grid.Content[2], button = grid.Content[3];
            Assert.Equal(new[] { "a", "b" }, combo.Content.Select(i => Site.Prop(i, "Text")));
            PBEvent changed = combo.Events.Single();
            // The event was created without -Name but is named after the parameter it was passed
            // to. The object $target resolves to "T", and Source is the combo "C".
            Assert.Equal(("SelectionChanged", "x", "T", "C"), (changed.Name, changed.Script, changed.Target, changed.Source));
            Assert.Equal(new[] { "C" }, changed.References);
            Assert.Equal(("ListBox", "z", 9), (list.Type, Site.Prop(list.Content[0], "Text"), Site.Prop(list, "FontSize")));
            PBEvent click = button.Events.Single();
            // A Target given as the string 'T' is kept. The LivePlay switch is stored as the
            // string "True", while View3D below is a boolean.
            Assert.Equal(("y", "T", "B", "True"), (click.Script, click.Target, click.Source, Site.Prop(button, "LivePlay")));
            // Piping two names makes one element per name. Index 1 is the second element, and each
            // element has its own single item.
            Assert.Equal(("L2", 1, "C2", 1), (grid.Content[4].Name, grid.Content[4].Content.Count, grid.Content[5].Name, grid.Content[5].Content.Count));
            // The name is given by position, and the Target and References that come from pipeline
            // output still resolve to plain strings.
            PBElement positional = Site.Run("$p = New-PBButton P; Add-PBEvent $p -Name Click -Script 'z' -Target ('T' | Write-Output) -References ('T', 'C' | ForEach-Object { $_ }); $p");
            Assert.Equal(("P", "T"), (positional.Name, positional.Events.Single().Target));
            Assert.Equal(new[] { "T", "C" }, positional.Events.Single().References);
        }

        [Fact]
        public void ChartCmdletsFillSeriesWithDataPoints()
        {
            // The second data point is built by hand and added straight to DataPoints, bypassing
            // Add-PBDataPoint.
            PBElement chart = Site.Run(@"
$chart = New-PBChart -Name C -Title 'Sales' -View3D
$serie = New-PBChartSerie -Name S
Add-PBDataPoint $serie -Name a -Value 1.5
$point = New-PBDataPoint
$point.Name = 'b'; $point.Value = 2
$serie.DataPoints.Add($point)
Add-PBChartSeries $chart @($serie)
$chart");

            Assert.Equal(("Chart", "Sales", true), (chart.Type, Site.Prop(chart, "Title"), Site.Prop(chart, "View3D")));
            // Chart options that were not set default to false and to the integer 0.
            Assert.Equal((false, 0, 0, 0), (Site.Prop(chart, "AddMode"), Site.Prop(chart, "MinValue"), Site.Prop(chart, "MaxValue"), Site.Prop(chart, "Interval")));
            // Points keep insertion order across both ways of adding them, and the value 2 is
            // stored as 2.0.
            Assert.Equal(new[] { ("a", 1.5), ("b", 2.0) }, chart.ChartSeries.Single().DataPoints.Select(p => (p.Name, p.Value)));
        }

        [Fact]
        public void GridCmdletsBuildColumnsFromInputAndPipedObjects()
        {
            PBElement grid = Site.Run(@"
$hand = New-PBDataGrid -Name Hand -Columns @('a') -ColumnsType string
Add-PBGridColumns $hand @((New-PBGridColumn -Name Extra -DataType String -Data @('x')))
$piped = [pscustomobject]@{ N = 'p'; V = 1 }, [pscustomobject]@{ N = 'q'; V = 2.5 } | Out-PBDataGrid -Name Piped
$picked = [pscustomobject]@{ N = 'p'; V = 1 } | Out-PBDataGrid -Properties @('Missing', 'V')
New-PBGrid -Content @($hand, $piped, $picked)");

            PBElement hand = grid.Content[0], piped = grid.Content[1];
            Assert.Equal(("DataGrid", "Extra", "x"), (hand.Type, hand.GridColumns.Single().Name, hand.GridColumns[0].Data.Single()));
            Assert.Equal(("DataGrid", "Piped"), (piped.Type, piped.Name));
            // V mixes 1 and 2.5 and becomes a Double column, so its data reads 1.0 and 2.5.
            Assert.Equal(new[] { ("N", "String"), ("V", "Double") }, piped.GridColumns.Select(c => (c.Name, c.DataType)));
            Assert.Equal(new object[] { "p", "q" }, piped.GridColumns[0].Data);
            Assert.Equal(new object[] { 1.0, 2.5 }, piped.GridColumns[1].Data);
            // -Properties sets the columns in the given order. A name the object lacks gives an
            // empty-string cell, and V gives 1.0.
            Assert.Equal(new[] { ("Missing", ""), ("V", (object)1.0) }, grid.Content[2].GridColumns.Select(c => (c.Name, c.Data.Single())));
        }
    }
}
