/*
 * Shows a list of style appearances in an editable grid and keeps the grid in step with each
 * item's shape type and symbology. Assigning StyleAppeareanceList calls UpdateContent, which
 * rebuilds the symbology sample lists, rebinds the grid, selects the rows whose Visible value is
 * true and then hides columns that no item needs. While the grid runs, CustomDrawCell blanks the
 * cells that do not apply to a row and CustomRowCellEdit locks the same cells, so the two handlers
 * must be changed together. Cell edits are turned into a Trigger and raised through
 * OnAppearanceChanged with the focused appearance as sender, and the symbology button opens a
 * modal dialog before the content is rebuilt.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using LANNOLOR.Chart.TOC.Interface;
using LANNOLOR.Chart.TOC.Properties;

namespace LANNOLOR.Chart.TOC.GUI
{
	/// <summary>
	/// This control enables users to change style parameters.
	/// Shape Parameter means only specific ShapeType can make changes including:
	/// A. Line, Point, Polygon <br />
	/// B. these ShapeTypes need LineColor<br />
	/// C. these ShapeTypes need Width<br />
	/// D. these ShapeTypes need Color<br />
	/// E. these ShapeTypes need Pointstyle<br />
	/// F. these ShapeTypes need Size<br />
	/// G. these ShapeTypes need ShowMarker<br />
	/// H. these ShapeTypes need MarkerColor<br />
	/// I. these ShapeTypes need MarkerSize<br />
	/// J. these ShapeTypes need MarkerStyle <br />
	/// K. these ShapeTypes need MarkerFillStyle
	/// </summary>
	public partial class StyleSettingsControl : UserControl
	{
		/// <summary>
		/// One color editor instance is shared by the Color, LineColor and MarkerColor columns.
		/// </summary>
		private readonly RepositoryItemColorPickEdit _repositoryItemColorPickEdit = new RepositoryItemColorPickEdit();
		private bool _allowMultipleTargets;
		private string _targetItemTitle;
		/// <summary>
		/// InitControls binds this empty list and then looks columns up by name, so the columns
		/// have to come from the element type StyleAppearance before any rows exist.
		/// </summary>
		private IEnumerable<IStyleAppearance> _styleAppeareanceList = new List<StyleAppearance>();

		/// <summary>
		/// Initializes a new instance of the <see cref="StyleSettingsControl" /> class.
		/// </summary>
		public StyleSettingsControl()
		{
			// Must run first, because the TargetItemTitle setter and InitControls both use
			// gridViewStyles.
			InitializeComponent();

			// The grid has no data source yet, so the setter's column check finds no Target column
			// and only stores the text; InitControls copies it to the column afterwards.
			TargetItemTitle = Resources.CaptionTarget;

			// Binds the grid, wires the grid events and sets captions, order and editors for every
			// column.
			InitControls();
		}

		/// <summary>
		/// Occurs when Style Appearance is changed.
		/// </summary>
		public event EventHandler<TocEventArgs> OnAppearanceChanged;

		/// <summary>
		/// Gets or sets a value indicating whether Target field can be edited.
		/// </summary>
		/// <value>
		/// <c>true</c> if Target field can be edited; otherwise, <c>false</c>.
		/// </value>
		[DefaultValue(false)]
		public bool AllowMultipleTargets
		{
			get { return _allowMultipleTargets; }
			set
			{
				_allowMultipleTargets = value;
				// Columns exist only after the grid has been bound, so the flag is stored even
				// when no Target column is there to update.
				if (gridViewStyles.Columns.Any(c => c.FieldName == "Target"))
				{
					gridViewStyles.Columns["Target"].Visible = _allowMultipleTargets;
				}
			}
		}

		/// <summary>
		/// Gets or sets Title of Target Column.
		/// </summary>
		public string TargetItemTitle
		{
			get { return _targetItemTitle; }
			set
			{
				_targetItemTitle = value;
				// A null title is stored, but the column keeps its previous caption.
				if (_targetItemTitle == null)
				{
					return;
				}
				if (gridViewStyles.Columns.Any(c => c.FieldName == "Target"))
				{
					gridViewStyles.Columns["Target"].Caption = TargetItemTitle;
				}
			}
		}

		/// <summary>
		/// Gets or sets the list of style appearances.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IEnumerable<IStyleAppearance> StyleAppeareanceList
		{
			get { return _styleAppeareanceList; }
			set
			{
				// Every assignment rebuilds the grid through UpdateContent, even when the same
				// list is assigned again.
				_styleAppeareanceList = value;
				UpdateContent();
			}
		}

		/// <summary>
		/// Returns null when the grid is empty or the focused handle is negative, which happens
		/// when a group row has focus.
		/// </summary>
		private IStyleAppearance StyleAppeareanceCurrent
		{
			get
			{
				if (gridViewStyles.RowCount == 0 || gridViewStyles.FocusedRowHandle < 0)
				{
					return null;
				}

				// Row handles follow the grid's display order, so they are mapped back to the
				// index in the bound list; for example, after sorting, handle 0 can map to list
				// index 3.
				int index = gridViewStyles.GetDataSourceRowIndex(gridViewStyles.FocusedRowHandle);
				if (index < 0)
				{
					return null;
				}

				// ElementAt walks the enumerable up to the index unless it is a list.
				return _styleAppeareanceList.ElementAt(index);
			}
		}

		/// <summary>
		/// Raises the <see cref="E:System.Windows.Forms.UserControl.Load"/> event.
		/// </summary>
		/// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Visibility is decided from the loaded items, and each column then gets a minimum
			// width equal to its best width.
			foreach (GridColumn column in gridViewStyles.Columns)
			{
				switch (column.FieldName)
				{
					case "Target":
						// Target is shown only when multiple targets are allowed and at least one
						// item has a non-empty target.
						column.Visible = AllowMultipleTargets && _styleAppeareanceList.Any(s => !string.IsNullOrEmpty(s.Target));
						break;
					case "MapSuiteSymbology":
						column.Visible = _styleAppeareanceList.Any(s => s.MapSuiteSymbology != null);
						break;
					case "Color":
					case "LineColor":
					case "PointStyle":
					case "Width":
					case "ShowMarker":
					case "MarkerStyle":
					case "MarkerColor":
					case "MarkerSize":
					case "MarkerFillStyle":
					case "Size":
					case "DashStyle":
						// The style columns stay visible unless every item has a symbology; for
						// example, with 3 items of which 3 have one, 3 != 3 is false and the
						// columns are hidden.
						column.Visible = _styleAppeareanceList.Count(s => s.MapSuiteSymbology != null) !=
							   _styleAppeareanceList.Count();
						break;
				}

				column.MinWidth = column.GetBestWidth();
			}

			// Runs last so that its shape-based rules override the rule just applied to the shape
			// columns; DashStyle is not handled there, so its visibility from the switch stands.
			HideColumns();
		}

		private void UpdateContent()
		{
			if (_styleAppeareanceList == null)
			{
				return;
			}

			// The items are snapshotted with ToList, and each item with a symbology is cast to
			// StyleAppearance by the foreach, so such items must be of that class.
			foreach (StyleAppearance styleAppeareance in _styleAppeareanceList.ToList().Where(s => s.MapSuiteSymbology != null))
			{
				// Clearing first keeps repeated calls from adding the same samples twice.
				styleAppeareance.MapSuiteSymbologyDetailList.Clear();
				// Advanced symbologies get no detail rows; their first sample is drawn in the
				// Symbol column instead.
				if (styleAppeareance.MapSuiteSymbology.SymbologyType != LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface.SymbologyOption.AdvanceSymbology)
				{
					styleAppeareance.MapSuiteSymbologyDetailList.AddRange(
					MapSuitePresenter.CreateStyleSamples(
					styleAppeareance.MapSuiteSymbology,
					TocPresenter.DefaultImageSize.Width,
					TocPresenter.DefaultImageSize.Height));
				}
			}
			
			// Rebinding and refreshing make the grid pick up a new list and also items changed in
			// place.
			gridControlStyles.DataSource = _styleAppeareanceList;
			gridViewStyles.RefreshData();
			gridViewStyles.BestFitColumns(true);

			// select rows that are to be made visible
			for (int i = 0; i < gridViewStyles.RowCount; i++)
			{
				if (Convert.ToBoolean(gridViewStyles.GetRowCellValue(i, "Visible")))
				{
					gridViewStyles.SelectRow(i);
				}
				else
				{
					gridViewStyles.UnselectRow(i);
				}
			}

			// Runs after the rebind so the column visibility matches the new items.
			HideColumns();
		}

		/// <summary>
		/// Only items without a symbology count here; for example, one Line item without a
		/// symbology plus one Point item with one gives Line true and Point and Polygon false, so
		/// LineColor, Width and the marker columns show while Color, PointStyle and Size are
		/// hidden.
		/// </summary>
		private void HideColumns()
		{
			// Hide line columns if there is no Line type
			var isLineShapetype = StyleAppeareanceList.Any(o => o.ShapeType == ShapeType.Line && o.MapSuiteSymbology == null);
			// Hide Point columns if there is no Point type
			var isPointShapetype = StyleAppeareanceList.Any(o => (o.ShapeType == ShapeType.Point) && o.MapSuiteSymbology == null);
			// Hide polygon columns if there is no Polygon type
			var isPolygonShapetype = StyleAppeareanceList.Any(o => (o.ShapeType == ShapeType.Polygon) && o.MapSuiteSymbology == null);
			
			// Columns are looked up by name, so all of these columns must exist in the bound type.
			gridViewStyles.Columns["Color"].Visible = isPolygonShapetype || isPointShapetype;
			gridViewStyles.Columns["LineColor"].Visible = isLineShapetype || isPolygonShapetype;
			gridViewStyles.Columns["Width"].Visible = isLineShapetype || isPolygonShapetype;
			gridViewStyles.Columns["ShowMarker"].Visible = isLineShapetype;
			gridViewStyles.Columns["MarkerStyle"].Visible = isLineShapetype;
			gridViewStyles.Columns["MarkerSize"].Visible = isLineShapetype;
			gridViewStyles.Columns["MarkerColor"].Visible = isLineShapetype;
			gridViewStyles.Columns["MarkerFillStyle"].Visible = isLineShapetype;
			gridViewStyles.Columns["PointStyle"].Visible = isPointShapetype;
			gridViewStyles.Columns["Size"].Visible = isPointShapetype;
		}

		/// <summary>
		/// Setting e.Handled to true skips the grid's own drawing, which leaves the cell empty;
		/// this is how cells that do not apply to a row are blanked.
		/// </summary>
		private void GridViewStyles_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
		{
			// Converts the handle to a list index in the same way as StyleAppeareanceCurrent.
			int index = gridViewStyles.GetDataSourceRowIndex(e.RowHandle);
			IStyleAppearance item = _styleAppeareanceList.ElementAt(index);

			// for detail grid
			var view = gridViewStyles.GetDetailView(e.RowHandle, 0) as GridView;
			// The detail view exists only once a row has been expanded; it is made read-only and
			// given localized captions each time a master cell is drawn.
			if (view != null)
			{
				view.OptionsSelection.MultiSelect = false;
				foreach (GridColumn column in view.Columns)
				{
					column.OptionsColumn.AllowEdit = false;
					column.MaxWidth = column.GetBestWidth();
				}

				view.Columns["Image"].Caption = Resources.CaptionSymbol;
				view.Columns["Description"].Caption = Resources.CaptionDescription;
				view.Columns["Value"].Caption = Resources.CaptionValue;
			}

			// Fixing the not changing of expand button positions for appearance objects, after column position was changed
			if (e.Column.VisibleIndex == 0 && gridViewStyles.OptionsDetail.SmartDetailExpandButtonMode != DetailExpandButtonMode.AlwaysEnabled)
			{
				bool isMasterRowEmpty;
				// CheckAllDetails counts a row as empty only if every relation is empty; the other
				// modes check only the default relation.
				if (gridViewStyles.OptionsDetail.SmartDetailExpandButtonMode == DetailExpandButtonMode.CheckAllDetails)
				{
					isMasterRowEmpty = true;
					for (int n = 0; n < gridViewStyles.GetRelationCount(e.RowHandle); n++)
					{
						if (!gridViewStyles.IsMasterRowEmptyEx(e.RowHandle, n))
						{
							isMasterRowEmpty = false;
							break;
						}
					}
				}
				else
				{
					isMasterRowEmpty = gridViewStyles.IsMasterRowEmpty(e.RowHandle);
				}
				if (isMasterRowEmpty)
				{
					((GridCellInfo)e.Cell).CellButtonRect = Rectangle.Empty;
				}
			}

			// Rows with a symbology show only their symbology cell and blank every plain style
			// property.
			if (item.MapSuiteSymbology != null)
			{
				switch (e.Column.FieldName)
				{
					case "LineColor":
					case "Color":
					case "Size":
					case "Width":
					case "DashStyle":
					case "PointStyle":
					case "ShowMarker":
					case "MarkerColor":
					case "MarkerSize":
					case "MarkerStyle":
					case "MarkerFillStyle":
						e.Handled = true;
						break;
				}

				return;
			}

			// For plain rows the symbology cell is blanked, and each property is blanked for the
			// shape types that do not use it, such as Color for Line or marker settings for
			// anything but a Line with marker support.
			switch (e.Column.FieldName)
			{
				case "MapSuiteSymbology":
					e.Handled = true;
					break;
				case "Color":
					e.Handled = item.ShapeType == ShapeType.Line;
					break;
				case "LineColor":
				case "Width":
					e.Handled = item.ShapeType == ShapeType.Point;
					break;
				case "Size":
				case "PointStyle":
					e.Handled = item.ShapeType != ShapeType.Point;
					break;
				case "DashStyle":
					e.Handled = item.ShapeType == ShapeType.Point || !item.DashStyleSupport;
					break;
				case "ShowMarker":
				case "MarkerColor":
				case "MarkerSize":
				case "MarkerStyle":
				case "MarkerFillStyle":
					e.Handled = item.ShapeType != ShapeType.Line || !item.MarkerSupport;
					break;
			}
		}

		// Provides the option to Enable/Disable editing of cells for parameters that are not to be edited.
		private void GridViewStyles_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
		{
			// The AllowEdit option belongs to the whole column, so it is set from the focused
			// item, and the column's setting is left as it was when nothing has focus.
			IStyleAppearance item = StyleAppeareanceCurrent;
			if (item == null)
			{
				return;
			}

			// The rules match CustomDrawCell: a symbology row edits only its symbology, and a
			// plain row edits only the properties its shape uses.
			if (item.MapSuiteSymbology != null)
			{
				switch (e.Column.FieldName)
				{
					case "MapSuiteSymbology":
						e.Column.OptionsColumn.AllowEdit = true;
						break;
					case "LineColor":
					case "Color":
					case "Size":
					case "Width":
					case "DashStyle":
					case "PointStyle":
					case "ShowMarker":
					case "MarkerColor":
					case "MarkerSize":
					case "MarkerStyle":
					case "MarkerFillStyle":
						e.Column.OptionsColumn.AllowEdit = false;
						break;
				}

				return;
			}

			switch (e.Column.FieldName)
			{
				case "MapSuiteSymbology":
					e.Column.OptionsColumn.AllowEdit = false;
					break;
				case "Color":
					e.Column.OptionsColumn.AllowEdit = item.ShapeType != ShapeType.Line;
					break;
				case "LineColor":
				case "Width":
					e.Column.OptionsColumn.AllowEdit = item.ShapeType != ShapeType.Point;
					break;
				case "Size":
				case "PointStyle":
					// For example, a focused Point item makes Size and PointStyle editable, while
					// LineColor and Width become read-only.
					e.Column.OptionsColumn.AllowEdit = item.ShapeType == ShapeType.Point;
					break;
				case "DashStyle":
					e.Column.OptionsColumn.AllowEdit = item.ShapeType != ShapeType.Point && item.DashStyleSupport;
					break;
				case "ShowMarker":
				case "MarkerColor":
				case "MarkerSize":
				case "MarkerStyle":
				case "MarkerFillStyle":
					e.Column.OptionsColumn.AllowEdit = item.ShapeType == ShapeType.Line && item.MarkerSupport;
					break;
			}
		}

		private void InitControls()
		{
			// The handlers are wired here, not in the designer file, and they must be in place
			// before data is bound.
			gridViewStyles.CustomUnboundColumnData += GridViewStyles_CustomUnboundColumnData;
			gridViewStyles.CellValueChanged += GridViewStyles_CellValueChanged;

			gridViewStyles.CustomRowCellEdit += GridViewStyles_CustomRowCellEdit;
			gridViewStyles.CustomDrawCell += GridViewStyles_CustomDrawCell;
			gridViewStyles.CustomDrawGroupRow += GridViewStyles_CustomDrawGroupRow;

			repositoryItemButtonEditStyle1.Buttons[0].Caption = Resources.TitleEditStyle;

			// Binding the empty list makes the grid build its columns, so the name lookups below
			// can find them.
			gridControlStyles.DataSource = _styleAppeareanceList;

			// These columns carry internal data or flags that the handlers read and are not shown.
			gridViewStyles.Columns["Name"].Visible = false;
			gridViewStyles.Columns["DashStyleSupport"].Visible = false;
			gridViewStyles.Columns["TocSource"].Visible = false;
			gridViewStyles.Columns["AllowRemoveFromToc"].Visible = false;
			gridViewStyles.Columns["ShapeType"].Visible = false;
			gridViewStyles.Columns["MarkerSupport"].Visible = false;
			gridViewStyles.Columns["SourceIndex"].Visible = false;
			gridViewStyles.Columns["DrawingIndex"].Visible = false;
			gridViewStyles.Columns["TargetIndex"].Visible = false;

			// Each column placed below takes the next visible index, for example Target 1,
			// TocGroupName 2, Visible 3, Title 4, Symbol 5 and MapSuiteSymbology 6; if the Symbol
			// column already exists, MapSuiteSymbology takes 5.
			int visibleIndex = 1;
			gridViewStyles.Columns["Target"].Visible = AllowMultipleTargets;
			gridViewStyles.Columns["Target"].Caption = TargetItemTitle;
			// Target is read-only and, like the next three columns, pinned to the left edge.
			gridViewStyles.Columns["Target"].OptionsColumn.AllowEdit = false;
			gridViewStyles.Columns["Target"].VisibleIndex = visibleIndex++;
			gridViewStyles.Columns["Target"].Fixed = FixedStyle.Left;

			gridViewStyles.Columns["TocGroupName"].Caption = Resources.CaptionTocGroupName;
			gridViewStyles.Columns["TocGroupName"].VisibleIndex = visibleIndex++;
			gridViewStyles.Columns["TocGroupName"].Fixed = FixedStyle.Left;

			gridViewStyles.Columns["Visible"].Caption = Resources.CaptionVisible;
			gridViewStyles.Columns["Visible"].VisibleIndex = visibleIndex++;
			gridViewStyles.Columns["Visible"].Fixed = FixedStyle.Left;

			gridViewStyles.Columns["Title"].Caption = Resources.CaptionTitle;
			gridViewStyles.Columns["Title"].AppearanceCell.Font = new Font(gridViewStyles.Columns["Title"].AppearanceCell.Font, FontStyle.Regular);
			gridViewStyles.Columns["Title"].VisibleIndex = visibleIndex++;
			gridViewStyles.Columns["Title"].Fixed = FixedStyle.Left;

			// Symbol is an unbound column, added only once, and filled by
			// GridViewStyles_CustomUnboundColumnData.
			if (gridViewStyles.Columns["Symbol"] == null)
			{
				GridColumn symbol = gridViewStyles.Columns.AddVisible("Symbol");
				symbol.Caption = Resources.CaptionSymbol;
				symbol.OptionsColumn.AllowEdit = false;
				symbol.UnboundType = DevExpress.Data.UnboundColumnType.Object;
				gridViewStyles.Columns["Symbol"].MaxWidth = gridViewStyles.Columns["Symbol"].GetBestWidth();
				symbol.VisibleIndex = visibleIndex++;
				// Squeeze fits the image into the cell, and the empty NullText keeps a missing
				// image from showing placeholder text.
				RepositoryItemPictureEdit symbolRepositoryItemPictureEdit = new RepositoryItemPictureEdit { SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze, NullText = string.Empty };

				gridViewStyles.Columns["Symbol"].ColumnEdit = symbolRepositoryItemPictureEdit;

				gridViewStyles.Columns["Symbol"].Fixed = FixedStyle.Left;
			}

			gridViewStyles.Columns["MapSuiteSymbology"].Caption = Resources.CaptionMapSuiteSymbology;
			// The button editor's click handler opens the symbology dialog for the focused row.
			gridViewStyles.Columns["MapSuiteSymbology"].ColumnEdit = repositoryItemButtonEditStyle1;
			gridViewStyles.Columns["MapSuiteSymbology"].VisibleIndex = visibleIndex++;

			gridViewStyles.Columns["Color"].Caption = Resources.CaptionColor;
			gridViewStyles.Columns["Color"].ColumnEdit = _repositoryItemColorPickEdit;
			gridViewStyles.Columns["Color"].VisibleIndex = visibleIndex++;

			gridViewStyles.Columns["LineColor"].Caption = Resources.CaptionLineColor;
			gridViewStyles.Columns["LineColor"].ColumnEdit = _repositoryItemColorPickEdit;
			gridViewStyles.Columns["LineColor"].VisibleIndex = visibleIndex++;

			gridViewStyles.Columns["Size"].Caption = Resources.CaptionSize;
			gridViewStyles.Columns["Size"].VisibleIndex = visibleIndex++;

			gridViewStyles.Columns["PointStyle"].Caption = Resources.CaptionPointStyle;
			gridViewStyles.Columns["PointStyle"].VisibleIndex = visibleIndex++;

			gridViewStyles.Columns["Width"].Caption = Resources.CaptionWidth;
			gridViewStyles.Columns["Width"].VisibleIndex = visibleIndex++;

			gridViewStyles.Columns["DashStyle"].Caption = Resources.CaptionDashStyle;
			gridViewStyles.Columns["DashStyle"].VisibleIndex = visibleIndex++;

			gridViewStyles.Columns["ShowMarker"].Caption = Resources.CaptionShowMarker;
			gridViewStyles.Columns["ShowMarker"].VisibleIndex = visibleIndex++;

			gridViewStyles.Columns["MarkerStyle"].Caption = Resources.CaptionMarkerStyle;
			gridViewStyles.Columns["MarkerStyle"].VisibleIndex = visibleIndex++;

			gridViewStyles.Columns["MarkerSize"].Caption = Resources.CaptionMarkerSize;
			gridViewStyles.Columns["MarkerSize"].VisibleIndex = visibleIndex++;

			gridViewStyles.Columns["MarkerColor"].Caption = Resources.CaptionMarkerColor;
			gridViewStyles.Columns["MarkerColor"].ColumnEdit = _repositoryItemColorPickEdit;
			gridViewStyles.Columns["MarkerColor"].VisibleIndex = visibleIndex++;

			gridViewStyles.Columns["MarkerFillStyle"].Caption = Resources.CaptionMarkerFillStyle;
			gridViewStyles.Columns["MarkerFillStyle"].VisibleIndex = visibleIndex++;
		}

		private void GridViewStyles_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
		{
			// Only reads for the Symbol column are served; writes and other columns are ignored.
			if (e.Column.FieldName != "Symbol" || !e.IsGetData)
			{
				return;
			}

			var appearance = e.Row as IStyleAppearance;
			if (appearance == null)
			{
				return;
			}

			if (appearance.MapSuiteSymbology != null)
			{
				// An advanced symbology shows its first generated sample, or a generic sample
				// image made from null when no samples come back.
				if (appearance.MapSuiteSymbology.SymbologyType == LANNOLOR.MapSuite.UserControls.Symbology.Data.Interface.SymbologyOption.AdvanceSymbology)
				{
					var list = MapSuitePresenter.CreateStyleSamples(
					appearance.MapSuiteSymbology,
					TocPresenter.DefaultImageSize.Width,
					TocPresenter.DefaultImageSize.Height);

					if (list == null || !list.Any())
					{
						e.Value = TocPresenter.CreateSampleImage(null, TocPresenter.DefaultImageSize.Width, TocPresenter.DefaultImageSize.Height);
					}
					else
					{
						e.Value = list[0].Image;
					}
				}
				else
				{
					// Other symbologies show an empty image, because their samples sit in the
					// detail list that UpdateContent builds.
					e.Value = TocPresenter.EmptyImage(TocPresenter.DefaultImageSize.Width, TocPresenter.DefaultImageSize.Height);
				}
			}
			else
			{
				// Plain items are drawn as a sample built from their own style values.
				e.Value = TocPresenter.CreateSampleImage(appearance, TocPresenter.DefaultImageSize.Width, TocPresenter.DefaultImageSize.Height);
			}
		}

		private void GridViewStyles_CellValueChanged(object sender, CellValueChangedEventArgs e)
		{
			// Columns with no case, such as Visible, report Trigger.Unknown. The event fires after
			// the new value is stored.
			var trigger = Trigger.Unknown;
			switch (e.Column.FieldName)
			{
				case "Title":
					trigger = Trigger.Title;
					break;
				case "TocGroupName":
					trigger = Trigger.TocGroupName;
					break;
				case "Size":
					trigger = Trigger.Size;
					break;
				case "Width":
					trigger = Trigger.Width;
					break;
				case "Color":
					trigger = Trigger.Color;
					break;
				case "LineColor":
					trigger = Trigger.LineColor;
					break;
				case "PointStyle":
					trigger = Trigger.PointStyle;
					break;
				case "DashStyle":
					trigger = Trigger.DashStyle;
					break;
				case "ShowMarker":
					trigger = Trigger.ShowMarker;
					break;
				case "MarkerColor":
					trigger = Trigger.MarkerColor;
					break;
				case "MarkerSize":
					trigger = Trigger.MarkerSize;
					break;
				case "MarkerStyle":
					trigger = Trigger.MarkerStyle;
					break;
				case "MarkerFillStyle":
					trigger = Trigger.MarkerFillStyle;
					break;
				case "MapSuiteSymbology":
					trigger = Trigger.MapSuiteSymbology;
					break;
			}

			// The event is raised after each edit, with the focused item as sender.
			_OnAppearanceChanged(trigger);
		}

		/// <summary>
		/// The event is raised only when no group is passed, and the callers here never pass one.
		/// </summary>
		private void _OnAppearanceChanged(Trigger trigger, IEnumerable<IStyleAppearance> styleAppeareanceGroup = null)
		{
			if (OnAppearanceChanged != null && styleAppeareanceGroup == null)
			{
				// The sender is the focused appearance and can be null when no data row has focus.
				OnAppearanceChanged(StyleAppeareanceCurrent, new TocEventArgs(trigger));
			}
		}

		private void GridViewStyles_CustomDrawGroupRow(object sender, RowObjectCustomDrawEventArgs e)
		{
			var info = e.Info as GridGroupRowInfo;
			if (info == null)
			{
				return;
			}

			// A group with an empty value gets an empty header text instead of the default one.
			if (string.IsNullOrEmpty(info.GroupValueText))
			{
				info.GroupText = string.Empty;
			}
		}

		private void RepositoryItemButtonEditStyle1_Click(object sender, EventArgs e)
		{
			// The dialog works on the focused item's symbology object itself, and the button sits
			// on a data row, so an item is expected to be focused.
			var form = new MapSuiteSymbolSettingForm
			{
				Text = Resources.TitleEditStyle,
				MapSuiteSymbology = StyleAppeareanceCurrent.MapSuiteSymbology
			};

			// Blocks until the dialog closes; the form is disposed right after because it is not
			// reused.
			form.ShowDialog();
			form.Dispose();
			// Rebuilds the samples and the grid so that changes made in the dialog become visible;
			// no change event is raised here.
			UpdateContent();
		}
	}
}
