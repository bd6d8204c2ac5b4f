using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using DevExpress.AgDataGrid;
using Visifire.Charts;
using Visifire.Commons;
using Blacklight.Controls;

namespace PoshBoard.Silverlight
{
    /// <summary>
    /// This class provides methods to update the Silverlight client.
    /// </summary>
    public class SilverlightElementUpdater
    {
        /// <summary>
        /// This method updates the Silverlight UIClasses residing on the clients side.
        /// It takes two UI Objects and servs the target UI object's look to the 
        /// source UI Object
        /// </summary>
        /// <param name="source">The UI Object to be changed</param>
        /// <param name="target">The UI Object that stores the changes</param>
        public void UpdateControl(Control source, Control target)
        {
            // Dispatch is on the runtime type's simple name, so a subclass of any listed control
            // matches no case and nothing is updated. The cast of target assumes both controls are
            // the same type.
            switch (source.GetType().Name)
            {
                 

                    // Here, as in every update method, source is the control on screen that
                    // receives the data and target holds the fresh values, the opposite of what
                    // the parameter names suggest.
                    case "Chart":
                    UpdateChart((Chart)source, (Chart)target);
                    break;

                 case "TextBox":
                    UpdateTextBox((TextBox)source, (TextBox)target);
                    break;
                 case "AgDataGrid":
                    UpdateDataGrid((AgDataGrid)source, (AgDataGrid)target);
                    break;
                    case "ListBox":
                    UpdateListBox((ListBox)source, (ListBox)target);
                    break;

                    case "ComboBox":
                    UpdateComboBox((ComboBox)source, (ComboBox)target);
                    break;

                    case "DragDockPanelHost":
                    UpdateDashBoard((DragDockPanelHost)source, (DragDockPanelHost)target);
                    break;
                        
            }
        }

        private void UpdateDashBoard(DragDockPanelHost source, DragDockPanelHost target)
        {
            
            for (int targetCounter = 0; targetCounter < target.Items.Count; targetCounter++)
            {
                // Target panels are paired with source panels by the name of their content. A
                // target index past the end of source, or an empty source, takes the else branch.
                if (targetCounter < source.Items.Count && source.Items.Count > 0)
                {
                   
                    DragDockPanel targetPanel= (DragDockPanel)target.Items[targetCounter];
                    FrameworkElement targetChild= (FrameworkElement)targetPanel.Content;
                    foreach (DragDockPanel sourcePanel in source.Items)
                    {
                        FrameworkElement sourceChild= (FrameworkElement)sourcePanel.Content;
                        if (targetChild.Name==sourceChild.Name)
                        {
                         
                            // The fresh content leaves its target panel (an element has one parent)
                            // and replaces the old content of the panel in source.
                            targetPanel.Content = null;
                            sourcePanel.Content = targetChild;
                            break;
                        }
                    }
                }
                else
                {   
                    DragDockPanel freshPanel = new DragDockPanel();
                   DragDockPanel newPanel= (DragDockPanel)target.Items[targetCounter];
                   // The target panel's content moves into a new panel with the same header,
                   // which source takes as a new item.
                   object newContent = newPanel.Content;
                   newPanel.Content = null;
                   freshPanel.Margin = newPanel.Margin;
                   freshPanel.Header = newPanel.Header;
                   freshPanel.Content = newContent;
                   source.Items.Add(freshPanel);
                    
                }
                
            }
            foreach (DragDockPanel panel in target.Items)
            {
                FrameworkElement srcElement = (FrameworkElement)panel.Content;
                              
            }
            
        }

        private void UpdateComboBox(ComboBox source, ComboBox target)
        {
            UpdateItems(source, target);
        }

       

        private void UpdateListBox(ListBox source, ListBox target)
        {
            UpdateItems(source, target);
        }

        private void UpdateItems(Selector source, Selector target)
        {
            // Both lists hold item elements added to Items, and an element has one parent, so the
            // fresh items move out of target before the list on screen takes them. The list on
            // screen keeps the position it had selected, within the fresh items.
            int selectedIndex = source.SelectedIndex;
            List<object> freshItems = new List<object>(target.Items);
            target.Items.Clear();
            source.Items.Clear();
            foreach (object item in freshItems)
                source.Items.Add(item);
            source.SelectedIndex = Math.Min(selectedIndex, source.Items.Count - 1);
        }

      

        private void UpdateTextBox(TextBox source, TextBox target)
        {
            // Text flows from target into source, so the control shown takes the new text.
            source.Text = target.Text;
        }

        private void UpdateChart(Chart source, Chart target)
        {
            // The Tag marks a chart built for the first time. A Tag of null converts to false, so
            // the chart then takes the update path below.
            bool isNewChart = Convert.ToBoolean(source.Tag);
            if (isNewChart)
            {   
                //if the server chart can't display everything there is a scrollbar to allow the user to scroll through the results stored in the client's chart
                source.AxesX[0].ScrollBarScale = .5;
                source.AxesX[0].ScrollBarOffset = 1.0;
                //this new initialised chart will have 1 series on it a zero data points on it
                //be sure to add all new points and series from the server to this new chart
                for (int i = 0; i < source.Series.Count; i++)
			{
			    // Points are copied into new DataPoint objects so that no point is owned by both
			    // charts. Only YValue, AxisXLabel and ToolTipText carry over. target must have at
			    // least as many series as source.
			    List<DataPoint> newDataPoints = new List<DataPoint>();
                foreach (DataPoint dataPoint in target.Series[i].DataPoints)
                {
                    DataPoint newPoint = new DataPoint();
                    newPoint.YValue = dataPoint.YValue;
                    newPoint.AxisXLabel = dataPoint.AxisXLabel;
                    newPoint.ToolTipText = dataPoint.ToolTipText;
                    source.Series[i].DataPoints.Add(newPoint);   
                }
			}
                
            }
            //the client's chart will have 0 data points in it when it is initialised but the chart also knows that there are n data points to be sent from the server
            else
            {//Check the existing series in source chart
                // The update path matches series by index and never adds or removes a series, so
                // target must have at least as many series as source.
                for (int dataSeriesCounter = 0; dataSeriesCounter < source.Series.Count; dataSeriesCounter++)
                {
                    for (int dataPointCounter = 0; dataPointCounter < source.Series[dataSeriesCounter].DataPoints.Count; dataPointCounter++)
                    {
                        // The render type is copied for each point, so an empty series never takes
                        // on the new RenderAs.
                        source.Series[dataSeriesCounter].RenderAs = target.Series[dataSeriesCounter].RenderAs;
                        //if the target still holds this data point then update the source
                        if (target.Series[dataSeriesCounter].DataPoints.Count > dataPointCounter)
                        {
                            source.Series[dataSeriesCounter].DataPoints[dataPointCounter].YValue = target.Series[dataSeriesCounter].DataPoints[dataPointCounter].YValue;
                            source.Series[dataSeriesCounter].DataPoints[dataPointCounter].AxisXLabel = target.Series[dataSeriesCounter].DataPoints[dataPointCounter].AxisXLabel;
                            source.Series[dataSeriesCounter].DataPoints[dataPointCounter].ToolTipText = target.Series[dataSeriesCounter].DataPoints[dataPointCounter].ToolTipText;
                        }
                        //this is an o/p that has been removed and should be removed from the client's chart
                        else
                        {
                            // After a removal the index is stepped back so the point that shifts
                            // into this slot is checked too. For example, with 5 points on screen
                            // and 3 in target, slots 3 and 4 are removed in turn.
                            source.Series[dataSeriesCounter].DataPoints.RemoveAt(dataPointCounter);
                            dataPointCounter--;
                        }

                    }
                    //if the client's chart contains less data points than the server
                    //then add the new to the client's chart
                    if (target.Series[dataSeriesCounter].DataPoints.Count > source.Series[dataSeriesCounter].DataPoints.Count)
                    {
                        for (int newData = source.Series[dataSeriesCounter].DataPoints.Count; newData < target.Series[dataSeriesCounter].DataPoints.Count; newData++)
                        {
                            // As in the first-time path, the points are added as copies, so that no
                            // point is owned by both charts.
                            DataPoint dataPoint = target.Series[dataSeriesCounter].DataPoints[newData];
                            source.Series[dataSeriesCounter].DataPoints.Add(new DataPoint { YValue = dataPoint.YValue, AxisXLabel = dataPoint.AxisXLabel, ToolTipText = dataPoint.ToolTipText });
                        }

                    }
                }

            }
        }



        private void UpdateDataGrid(AgDataGrid source, AgDataGrid target)
        {
            // Rows are deleted first, then the grid is rebound to target's DataSource.
            source.DeleteRow();
            source.DataSource = target.DataSource;

        }
    }
}
