/*
 * Computes screen rectangles for a debug IMGUI layout: a grid of buttons in the upper part of the
 * screen and a log box along the bottom. Sizes are percentages of the screen size captured once at
 * static initialisation, so later resolution changes are not picked up. GetButtonRect turns a
 * 1-based index into a row and column, then combines GetButtonDimensions and GetButtonPosition.
 * The box, arrow and clear/save rectangles are derived from one another.
 */
using UnityEngine;

public sealed class GUIControls
{
	public GUIControls()
	{
	}

	/// <summary>
	/// A zero rectangle means "not yet computed"; the first Get call fills in and caches the real
	/// value.
	/// </summary>
	private static Rect clearButtonRect = new Rect(0f, 0f, 0f, 0f);

	private static Rect saveButtonRect = new Rect(0f, 0f, 0f, 0f);

	private static bool needLogWindow = true;

	/// <summary>
	/// Fraction of the screen height reserved for the log box while needLogWindow is true.
	/// </summary>
	private static float logWindowPercent = 0.35f;

	public static float _screenWidth = Screen.width;

	public static float _screenHeight = Screen.height;

	private static int _cols = 2;

	public static int _Cols
	{
		get
		{
			return GUIControls._cols;
		}
		set
		{
			GUIControls._cols = value;
		}
	}

	private static int _rows = 8;

	public static int _Rows
	{
		get
		{
			return GUIControls._rows;
		}
		set
		{
			GUIControls._rows = value;
		}
	}

	/// <summary>
	/// Pads are percentages, so 5 means 5% of the screen dimension once multiplied by 0.01.
	/// </summary>
	private static float _borderPad = 5f;

	private static float _colsPad = 1.5f;

	private static float _rowPad = 1.5f;

	public static float[] GetButtonDimensions()
	{
		float[] dimensions = new float[2];
		float logHeight = (!GUIControls.needLogWindow) ? 0f : (GUIControls._screenHeight * GUIControls.logWindowPercent);
		// With a width of 1000 and 2 columns: (1000 - 50 - 15) / 2 = 467.5. The height subtracts
		// the log area, the border and the row gaps, and here the row gaps are scaled by screen
		// width.
		dimensions[0] = (GUIControls._screenWidth - GUIControls._screenWidth * GUIControls._borderPad * 0.01f - (GUIControls._Cols - 1) * GUIControls._screenWidth * GUIControls._colsPad * 0.01f) / GUIControls._Cols;
		dimensions[1] = (GUIControls._screenHeight - logHeight - GUIControls._screenHeight * GUIControls._borderPad * 0.01f - (GUIControls._Rows - 1) * GUIControls._screenWidth * GUIControls._rowPad * 0.01f) / GUIControls._Rows;
		return dimensions;
	}

	public static float[] GetButtonPosition(int row, int col)
	{
		float[] position = new float[2];
		float[] buttonDimensions = GUIControls.GetButtonDimensions();
		// Row and column are 1-based, and half the border sits before the first button. With a
		// width of 1000 and buttons 467.5 wide, column 2 starts at 25 + 482.5 = 507.5.
		position[0] = GUIControls._screenWidth * GUIControls._borderPad * 0.01f * 0.5f + (buttonDimensions[0] + GUIControls._screenWidth * GUIControls._colsPad * 0.01f) * (col - 1);
		position[1] = GUIControls._screenHeight * GUIControls._borderPad * 0.01f * 0.5f + (buttonDimensions[1] + GUIControls._screenHeight * GUIControls._rowPad * 0.01f) * (row - 1);
		return position;
	}

	/// <summary>
	/// index is a 1-based button index filled row by row. With 2 columns, 1 is row 1 col 1, 2 is row
	/// 1 col 2, and 3 is row 2 col 1.
	/// </summary>
	public static Rect GetButtonRect(int index)
	{
		int[] rowCol = new int[]
		{
			index / GUIControls._Cols,
			index % GUIControls._Cols
		};
		// For index 3 with 2 columns, 3/2 = 1 and 3%2 = 1, giving row 2, column 1. For index 2 the
		// values are 1 and 0, so the row stays 1 and column 0 becomes 2.
		rowCol[0] = (index % GUIControls._Cols != 0) ? (rowCol[0] + 1) : rowCol[0];
		rowCol[1] = ((rowCol[1] != 0) ? rowCol[1] : GUIControls._Cols);
		float[] buttonDimensions = GUIControls.GetButtonDimensions();
		float[] buttonPosition = GUIControls.GetButtonPosition(rowCol[0], rowCol[1]);
		// Every button is shifted 20 pixels down.
		return new Rect(buttonPosition[0], buttonPosition[1] + 20f, buttonDimensions[0], buttonDimensions[1]);
	}

	public static Rect GetBox()
	{
		// All values are zero without a log window; otherwise the box starts at 65% of the height
		// and spans the width minus both borders.
		float height = (!GUIControls.needLogWindow) ? 0f : (GUIControls._screenHeight * GUIControls.logWindowPercent - GUIControls._screenHeight * GUIControls._borderPad * 0.01f);
		float width = (!GUIControls.needLogWindow) ? 0f : (GUIControls._screenWidth - GUIControls._screenWidth * GUIControls._borderPad * 0.01f * 2f);
		float y = (!GUIControls.needLogWindow) ? 0f : (GUIControls._screenHeight * (1f - GUIControls.logWindowPercent) - GUIControls._rowPad * 0.01f * 0.5f);
		float x = (!GUIControls.needLogWindow) ? 0f : (GUIControls._screenWidth * GUIControls._borderPad * 0.01f);
		return new Rect(x, y, width, height);
	}

	public static Rect GetArrowRect(int off)
	{
		Rect box = GUIControls.GetBox();
		float height = GUIControls._screenHeight * 0.05f;
		float width = GUIControls._screenWidth * 0.05f;
		float x = box.width - width + GUIControls._screenWidth * 0.025f;
		// An offset of -1 puts the arrow at the top of the box; any other value puts it near the
		// bottom, 2% of the screen height above the box's lower edge.
		float offsetY = (off != -1) ? (box.height - height - GUIControls._screenHeight * 0.02f) : 0f;
		float y = box.y + GUIControls._screenHeight * 0.01f + offsetY;
		return new Rect(x, y, width, height);
	}

	public static Rect GetClearButtonRect()
	{
		if (GUIControls.clearButtonRect == new Rect(0f, 0f, 0f, 0f))
		{
			Rect arrowRect = GUIControls.GetArrowRect(-1);
			Rect arrowRect2 = GUIControls.GetArrowRect(1);
			// Placed a third of the way from the top arrow toward the bottom arrow; the save
			// button uses two thirds.
			GUIControls.clearButtonRect = new Rect((arrowRect.x + arrowRect2.x) * 0.5f, arrowRect.y + (arrowRect2.y - arrowRect.y) * 0.33f, (arrowRect.width + arrowRect2.width) * 0.5f, (arrowRect.height + arrowRect2.height) * 0.5f);
		}
		return GUIControls.clearButtonRect;
	}

	public static Rect GetSaveButtonRect()
	{
		if (GUIControls.saveButtonRect == new Rect(0f, 0f, 0f, 0f))
		{
			Rect arrowRect = GUIControls.GetArrowRect(-1);
			Rect arrowRect2 = GUIControls.GetArrowRect(1);
			GUIControls.saveButtonRect = new Rect((arrowRect.x + arrowRect2.x) * 0.5f, arrowRect.y + (arrowRect2.y - arrowRect.y) * 0.67f, (arrowRect.width + arrowRect2.width) * 0.5f, (arrowRect.height + arrowRect2.height) * 0.5f);
		}
		return GUIControls.saveButtonRect;
	}
}
