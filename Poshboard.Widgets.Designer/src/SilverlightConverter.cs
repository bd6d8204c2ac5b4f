/*
 * Holds one private method that takes a PBContainer and returns a newly created Silverlight Grid.
 */
using SLDesignerClass;


namespace Poshboard.Widgets.Designer {
    public class SilverlightConverter {
        #region private methods

             /// <summary>
             /// Each call returns a new Grid with no rows, columns or children set.
             /// </summary>
             private System.Windows.Controls.Grid convertGrid(PBContainer PBobject){
                System.Windows.Controls.Grid gridObject = new System.Windows.Controls.Grid();
            return gridObject;
        }


        #endregion

       
    }
}
