/*
 * Opens StockItemAdd modally and returns its output, which is null when nothing was saved.
 */
namespace ECManager
{
    public class StockItemAddDialog
    {
		public static StockItemListCtrl ShowDialog()
		{
			StockItemAdd dialog = new StockItemAdd();
			dialog.ShowDialog();
			return dialog.output;
		}
    }
}
