/*
 * PoshBoardEvents derives from MainPage and adds nothing but an empty parameterless constructor.
 */
using System.Windows.Browser;
using PoshBoard.Silverlight.PowerShellSvcRef;
using PoshBoard.UIClasses;
namespace PoshBoard.Silverlight.Events
{
    public class PoshBoardEvents : MainPage
    {
        public PoshBoardEvents()
        {
        }
    }


}
