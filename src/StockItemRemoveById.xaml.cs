/*
 * A modal window removes stock from one batch, which it looks up by ID. Pressing Enter in the ID
 * box first checks that a StockItem row exists. It then loads the batch and its parent product,
 * fills the labels and decides whether dose units can be chosen. The update button subtracts the
 * entered quantity from both the batch and the product, saves each one, and offers to delete a
 * batch that is now empty. The dialog wrapper returns the output object, which is only created
 * once a lookup succeeds.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LibZaeem;

namespace ECManager
{
    /// <summary>
    /// Interaction logic for StockItemRemoveById.xaml
    /// </summary>
    public partial class StockItemRemoveById : Window
    {
        public StockItemReturn output;
        StockItem si = new StockItem();
        ProductItem pi = new ProductItem();
        string removeID = "";
        public StockItemRemoveById()
        {
            InitializeComponent();
            labelItem.Content = "";
            labelExp.Content = "";
            labelBat.Content = "";
            labelTotalCont.Content = "";
            labelTDUS.Content = "";
            labelCont.Content = "";
            labelDUS.Content = "";
            textBoxId.Focus();
        }
        private void buttonUpdate_Click(object sender, RoutedEventArgs e)
        {
            int qty = LibZaeem.Z.toInt(textBoxNewStock.Text);
            // A quantity of zero does nothing and leaves the window open.
            if (qty == 0) return;
            // The limit follows the selected radio button. For example, with 3 containers on hand
            // and Containers chosen, entering 5 is rejected and the box is reset to 0.
            int available = (radioButtonDoseUnits.IsChecked == true) ? si.DoseUnits : si.Containers;
            if (qty > available)
            {
                LibZaeem.Z.show_warning("Quantity specified is greated than available stock.");
                textBoxNewStock.Text = "0";
                return;
            }
            int deltaC = 0;
            int deltaU = 0;
            // Only one delta is non-zero, so the amount is taken from either containers or dose
            // units, never both.
            if (radioButtonContainers.IsChecked == true)
            {
                deltaC = LibZaeem.Z.toInt(textBoxNewStock.Text);
                deltaU = 0;
            }
            else if (radioButtonDoseUnits.IsChecked == true)
            {
                deltaC = 0;
                deltaU = LibZaeem.Z.toInt(textBoxNewStock.Text);
            }
            // The same deltas go to the batch and to the product totals, and each is saved, which
            // keeps the two counts in step.
            si.StockSubtract(deltaC, deltaU);
            si.Save();
            pi.StockSubtract(deltaC, deltaU);
            pi.Save();
            // Deletion is offered only when both counts reach zero. It uses the removeID captured
            // at lookup.
            if ((si.DoseUnits == 0) && (si.Containers == 0))
            {
                if (LibZaeem.Z.show_question("This batch has been depleted. Do you want to delete it?", "Delete"))
                    si.Delete(removeID);
            }
            output.hasChanged = true; // just always true on this window
            Close();
        }

        private void textBoxNewStock_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Pressing Enter with an empty quantity box is ignored.
                if (!String.IsNullOrEmpty(textBoxNewStock.Text))
                    buttonUpdate_Click(sender, e);
            }
        }

        private void textBoxId_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // The existence check runs on the text exactly as typed, while si.Open below
                // receives the upper-cased ID.
                ZOleDB db = new ZOleDB("EmergencyCupboard.accdb");
                db.Open();
                DataRow dr = db.SelectRow("StockItem", "Id", textBoxId.Text);
                db.Close();
                if (dr != null)
                {
                    si.Open(textBoxId.Text.ToUpper());
                    pi.Open(si.ProductItemId);
                    // Products without dose units lock the choice to containers. Otherwise dose
                    // units are selected by default.
                    if (!pi.HasDoseUnits)
                    {
                        radioButtonDoseUnits.IsEnabled = false;
                        radioButtonContainers.IsChecked = true;
                    }
                    else
                    {
                        radioButtonDoseUnits.IsEnabled = true;
                        radioButtonDoseUnits.IsChecked = true;
                    }
                    labelItem.Content = si.ProductDescription;
                    labelExp.Content = si.ExpiryDate;
                    labelBat.Content = si.BatchNumber;
                    labelTotalCont.Content = pi.Containers.ToString();
                    labelTDUS.Content = pi.DoseUnits.ToString();
                    labelCont.Content = si.Containers;
                    labelDUS.Content = si.DoseUnits;
                    removeID = si.Id;
                    textBoxNewStock.Focus();
                    // Each successful lookup creates a fresh result marked unchanged. It is set to
                    // true only when an update completes.
                    output = new StockItemReturn();
                    output.hasChanged = false;
                }
                else
                {
                    Z.show_warning("Invalid stock ID!");
                }
            }
        }
    }

    public class StockItemRemoveByIdDialog
    {
        public static StockItemReturn ShowDialog()
        {
            StockItemRemoveById stockDialog = new StockItemRemoveById();
            stockDialog.ShowDialog();
            return stockDialog.output;
        }
    }
}
