/*
 * Maps standard document commands to integer IDs, mixing small values with values from 2000 up.
 */
namespace EvleVo.KMS.Clients.HTMLEdit.HTMLEditorCommon
{
	public enum Command_Standard
	{
		Open = 2000,
		/// <summary>
		/// An unnumbered member takes the previous value plus one, so New is 2001.
		/// </summary>
		New,
		Save = 70,
		SaveAs = 71,
		SaveCopyAs = 2002,
		PrintPreview,
		ShowPrint = 2010,
		ShowPageSetup,
		Print = 27,
		PageSetup = 2004,
		/// <summary>
		/// Spell, PasteSpecial and ClearSelection follow PageSetup as 2005 to 2007.
		/// </summary>
		Spell,
		PasteSpecial,
		ClearSelection,
		Properties = 28,
		Redo = 29,
		Undo = 43,
		SelectAll = 31,
		ZoomPercent = 50,
		GetZoom = 68,
		Stop = 2138,
		Copy = 15,
		Cut = 16,
		Paste = 26
	}
}
