/*
 * Defines the New-PBCoverFlow cmdlet, which builds one PBElement of type "CoverFlow" per processed
 * record and writes it to the pipeline. Each element starts with fresh, empty collections and a
 * single GotFocus event. Layout values are then copied from the optional parameters. A name is
 * generated when none was bound, and a caller-supplied Content list replaces the empty one.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using PoshBoard.UIClasses;

namespace PoshBoard.PowerShell
{
  [Cmdlet(VerbsCommon.New, "PBCoverFlow")]
  public class NewPBCoverFlow : PSCmdlet
  {
    /// <summary>
    /// Stays null unless -Name is bound, which is what triggers the generated name in
    /// ProcessRecord.
    /// </summary>
    private string _Name;
    /// <summary>
    /// The int fields default to 0 when their parameter is not bound, and 0 is copied onto the
    /// element unchanged.
    /// </summary>
    private int _Column;
    private int _ColumnSpan;
    private int _Row;
    private int _RowSpan;
    private int _Width;
    private int _Height;
    /// <summary>
    /// Null unless bound; in that case the element keeps its own empty Content list.
    /// </summary>
    private List<PBElement> _Content;

    [Parameter(Position = 0, Mandatory = false, ValueFromPipeline = true)]
    public string Name
    {
      get { return _Name; }
      set { _Name = value; }
    }

    [Parameter(Position = 1, Mandatory = false, ValueFromPipeline = true)]
    public int Column
    {
      get { return _Column; }
      set { _Column = value; }
    }

    [Parameter(Position = 2, Mandatory = false, ValueFromPipeline = true)]
    public int ColumnSpan
    {
      get { return _ColumnSpan; }
      set { _ColumnSpan = value; }
    }

    [Parameter(Position = 3, Mandatory = false, ValueFromPipeline = true)]
    public int Row
    {
      get { return _Row; }
      set { _Row = value; }
    }

    [Parameter(Position = 4, Mandatory = false, ValueFromPipeline = true)]
    public int RowSpan
    {
      get { return _RowSpan; }
      set { _RowSpan = value; }
    }

    [Parameter(Position = 5, Mandatory = false, ValueFromPipeline = true)]
    public int Width
    {
      get { return _Width; }
      set { _Width = value; }
    }

    [Parameter(Position = 6, Mandatory = false, ValueFromPipeline = true)]
    public int Height
    {
      get { return _Height; }
      set { _Height = value; }
    }

    [Parameter(Position = 7, Mandatory = false, ValueFromPipeline = true)]
    public List<PBElement> Content
    {
      get { return _Content; }
      set { _Content = value; }
    }

    /// <summary>
    /// Nothing here resets the fields between calls, so each record reuses whatever values are
    /// currently bound.
    /// </summary>
    protected override void ProcessRecord()
    {
      base.ProcessRecord();

      // Every collection is created up front so consumers find non-null lists even when nothing is
      // added.
      PBElement PoshBoardWidget = new PBElement();
      PoshBoardWidget.Events = new List<PBEvent>();
      PoshBoardWidget.Properties = new Dictionary<string, List<object>>();
      PoshBoardWidget.Margin = new List<double>();
      PoshBoardWidget.Events = new List<PBEvent>();
      PoshBoardWidget.Content = new List<PBElement>();
      PoshBoardWidget.Type = "CoverFlow";

      PoshBoardWidget.Properties.Clear();
      PoshBoardWidget.Events.Clear();
      // Each CoverFlow element carries exactly this one event, with only its Name set.
      PoshBoardWidget.Events.Add(new PBEvent() { Name = "GotFocus" });
        
      // Only null triggers generation; an empty string is kept as the name. The generated form is
      // "CoverFlow__" followed by the RandomGenerator.NextValue() result.
      if (_Name == null) PoshBoardWidget.Name = "CoverFlow__" + RandomGenerator.NextValue();
      else PoshBoardWidget.Name = _Name;
      PoshBoardWidget.Column = _Column;
      PoshBoardWidget.Row = _Row;
      PoshBoardWidget.ColumnSpan = _ColumnSpan;
      PoshBoardWidget.RowSpan = _RowSpan;
      PoshBoardWidget.Width = _Width;
      PoshBoardWidget.Height = _Height;

      if (_Content != null)
      {
        // Assigns the caller's list reference rather than copying its items.
        PoshBoardWidget.Content = _Content;
      }
      WriteObject(PoshBoardWidget);
    }
  }
}
