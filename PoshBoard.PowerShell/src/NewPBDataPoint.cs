using System.Management.Automation;
using PoshBoard.UIClasses;

namespace PoshBoard.PowerShell
{
  /// <summary>
  /// This class represents a CmdLet to generate a data point for Portal.
  /// PBDataPoint is used in Silverlight Chart compound.
  /// </summary>
  [Cmdlet(VerbsCommon.New, "PBDataPoint")]
  public class NewPBDataPoint : PSCmdlet
  {
    /// <summary>
    /// Writes a PBDataPoint with no values set; callers fill it afterwards.
    /// </summary>
    protected override void ProcessRecord()
    {
      base.ProcessRecord();

      PBDataPoint pbDataPoint = new PBDataPoint();

      WriteObject(pbDataPoint);
    }
  }
}
