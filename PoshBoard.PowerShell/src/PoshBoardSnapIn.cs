/*
 * Registers the PoshBoard cmdlets with PowerShell as a custom snap-in. The string properties
 * supply the identity and description that PowerShell reports for the snap-in. The Cmdlets
 * property lazily builds a collection of configuration entries, each mapping a command name to its
 * implementing type and a help file. The collection is cached in a field, so later reads return
 * the same instance.
 */
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace PoshBoard.PowerShell
{
  /// <summary>
  /// RunInstaller(true) lets installer tools run this class to register the snap-in, and deriving
  /// from CustomPSSnapIn exposes only the cmdlets listed in Cmdlets.
  /// </summary>
  [RunInstaller(true)]
  public class PoshBoardSnapIn : CustomPSSnapIn
  {
    /// <summary>
    /// Stays null until the first read of Cmdlets fills it.
    /// </summary>
    private Collection<CmdletConfigurationEntry> poshboardCmdlets;

    /// <summary>
    /// This is the snap-in name that users pass to Add-PSSnapin and that Get-PSSnapin shows.
    /// </summary>
    public override string Name
    {
      get
      {
        return "PoshBoardSnapin";
      }
    }

    public override string Vendor
    {
      get
      {
        return "(c) 2009 Sample Vendor";
      }
    }

    public override string VendorResource
    {
      get
      {
        return "PoshBoardSnapin,";
      }
    }

    /// <summary>
    /// Description text reported for the snap-in when it is listed.
    /// </summary>
    public override string Description
    {
      get
      {
        return "Silverlight and WPF objects generation for PoshBoard web/win Portal";
      }
    }

    public override string DescriptionResource
    {
      get
      {
        return "Silverlight and WPF objects generation for PoshBoard web/win Portal. Add this snapin to your PowerShell profile.";
      }
    }

    public override Collection<CmdletConfigurationEntry> Cmdlets
    {
      get
      {
        // The entries are built only on first access. Every later read returns the cached
        // collection, including any changes a caller made to it.
        if (null == poshboardCmdlets)
        {
          poshboardCmdlets = new Collection<CmdletConfigurationEntry>();
          // The first argument is the command name users type, the second is the class that runs
          // it, and the third is the help file name for that entry.
          poshboardCmdlets.Add(new CmdletConfigurationEntry("New-PBGrid",
                                                            typeof(NewPBGrid), "PoshBoardSnapin.dll-Help.xml"));
          poshboardCmdlets.Add(new CmdletConfigurationEntry("New-PBElement",
                                                            typeof(NewPBElement), "PoshBoardSnapin.dll-Help.xml "));
          poshboardCmdlets.Add(new CmdletConfigurationEntry("New-PBTextBox",
                                                            typeof(NewPBTextBox), "PoshBoardSnapin.dll-Help.xml"));
          poshboardCmdlets.Add(new CmdletConfigurationEntry("New-PBTextBlock",
                                                            typeof(NewPBTextBlock), "PoshBoardSnapin.dll-Help.xml"));
          poshboardCmdlets.Add(new CmdletConfigurationEntry("New-PBButton",
                                                            typeof(NewPBButton), "PoshBoardSnapin.dll-Help.xml"));
          poshboardCmdlets.Add(new CmdletConfigurationEntry("New-PBComboBox",
                                                            typeof(NewPBComboBox), "PoshBoardSnapin.dll-Help.xml"));
          poshboardCmdlets.Add(new CmdletConfigurationEntry("New-PBListBox",
                                                            typeof(NewPBListBox), "PoshBoardSnapin.dll-Help.xml"));
          // The command is exposed as Add-PBItem even though the implementing type is
          // AddPBElement, so scripts must use the registered name.
          poshboardCmdlets.Add(new CmdletConfigurationEntry("Add-PBItem",
                                                            typeof(AddPBElement), "PoshBoardSnapin.dll-Help.xml"));

          // Chart group: cmdlets that create series, data points and charts, and cmdlets that
          // attach series and points to them.
          poshboardCmdlets.Add(new CmdletConfigurationEntry("New-PBChartSerie",
                                                            typeof(NewPBChartSerie), "PoshBoardSnapin.dll-Help.xml"));
          poshboardCmdlets.Add(new CmdletConfigurationEntry("New-PBDataPoint",
                                                            typeof(NewPBDataPoint), "PoshBoardSnapin.dll-Help.xml"));
          poshboardCmdlets.Add(new CmdletConfigurationEntry("New-PBChart",
                                                            typeof(NewPBChart), "PoshBoardSnapin.dll-Help.xml"));
          poshboardCmdlets.Add(new CmdletConfigurationEntry("Add-PBChartSeries",
                                                            typeof(AddPBChartSeries), "PoshBoardSnapin.dll-Help.xml"));
          poshboardCmdlets.Add(new CmdletConfigurationEntry("Add-PBDataPoint",
                                                            typeof(AddPBDataPoint), "PoshBoardSnapin.dll-Help.xml"));

          // Event group: creating PBEvent objects and attaching them to elements.
          poshboardCmdlets.Add(new CmdletConfigurationEntry("New-PBEvent",
                                                            typeof(NewPBEvent), "PoshBoardSnapin.dll-Help.xml"));
          poshboardCmdlets.Add(new CmdletConfigurationEntry("Add-PBEvent",
                                                            typeof(AddPBEvent), "PoshBoardSnapin.dll-Help.xml"));
          
          // Data grid group: the grid itself, its column definitions, and a cmdlet that adds
          // columns to a grid.
          poshboardCmdlets.Add(new CmdletConfigurationEntry("New-PBDataGrid",
                                                            typeof(NewPBDataGrid), "PoshBoardSnapin.dll-Help.xml"));
          poshboardCmdlets.Add(new CmdletConfigurationEntry("New-PBGridColumn",
                                                            typeof(NewPBGridColumn), "PoshBoardSnapin.dll-Help.xml"));
          
          poshboardCmdlets.Add(new CmdletConfigurationEntry("Add-PBGridColumns",
                                                            typeof(AddPBGridColumns), "PoshBoardSnapin.dll-Help.xml"));

          // Container-style elements; New-PBCoverFlow maps to the class whose own Cmdlet attribute
          // declares the same verb and noun.
          poshboardCmdlets.Add(new CmdletConfigurationEntry("New-PBDashBoard",
                                                            typeof(NewPBDashBoard), "PoshBoardSnapin.dll-Help.xml"));
          poshboardCmdlets.Add(new CmdletConfigurationEntry("New-PBFlipBook",
                                                            typeof(NewPBFlipBook), "PoshBoardSnapin.dll-Help.xml"));
          poshboardCmdlets.Add(new CmdletConfigurationEntry("New-PBTab",
                                                            typeof(NewPBTab), "PoshBoardSnapin.dll-Help.xml"));
          poshboardCmdlets.Add(new CmdletConfigurationEntry("New-PBCoverFlow",
                                                            typeof(NewPBCoverFlow), "PoshBoardSnapin.dll-Help.xml"));

          // Out- cmdlets, registered alongside the New- and Add- cmdlets above.
          poshboardCmdlets.Add(new CmdletConfigurationEntry("Out-PBDataGrid",
                                                            typeof(OutPBDataGrid), "PoshBoardSnapin.dll-Help.xml"));
          poshboardCmdlets.Add(new CmdletConfigurationEntry("Out-PBChart",
                                                            typeof(OutPBChart), "PoshBoardSnapin.dll-Help.xml"));
          poshboardCmdlets.Add(new CmdletConfigurationEntry("Out-PBChartSerie",
                                                            typeof(OutPBChartSerie), "PoshBoardSnapin.dll-Help.xml"));

        }
        // Returns the same cached collection on every call after the first, so the 25 entries are
        // built only once.
        return poshboardCmdlets;
      }
    }
  }
}
