/*
 * Removes a quantity from one stock batch and from its product's totals. The constructor that
 * takes an item loads both the batch and the product record, shows their counts, and picks the
 * unit: dose units when the product has them, containers otherwise. On update, the entered amount
 * is checked against the batch and then subtracted from the batch and from the product, each saved
 * in turn. A batch left at zero can then be deleted. output.hasChanged tells the caller whether
 * anything was written.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LibZaeem;

namespace ECManager
{
    public class StockItemRemoveDialog
    {
        public static StockItemReturn ShowDialog()
        {
            StockItemRemove d1 = new StockItemRemove(); d1.ShowDialog();
            return d1.output;
        }

        public static StockItemReturn ShowDialog(StockItemListCtrl item)
        {
            StockItemRemove d1 = new StockItemRemove(item); d1.ShowDialog();
            return d1.output;
        }
    }

    /// <summary>
    /// Interaction logic for StockItemRemove.xaml
    /// </summary>
    public partial class StockItemRemove : Window
    {
        StockItem si = new StockItem();
        ProductItem pi = new ProductItem();
        public StockItemReturn output;

        /// <summary>
        /// The batch id, kept so the batch can be deleted once it is empty.
        /// </summary>
        string removeID = "";

        public StockItemRemove()
        {
            InitializeComponent();

            labelItem.Content = "";
            labelExp.Content = "";
            labelBat.Content = "";
            labelTotalCont.Content = "";
            labelTDUS.Content = "";
            labelCont.Content = "";
            labelDUS.Content = "";
            textBoxNewStock.Focus();
        }

        public StockItemRemove(StockItemListCtrl item)
        {
            InitializeComponent();

            pi.Open(item.ProductItemId);
            si.Open(item.Id);

            labelItem.Content        = item.ProductDescription;
            labelExp.Content         = item.ExpiryDate;
            labelBat.Content         = item.BatchNumber;
            // The first pair of count labels shows the product record's totals, and the second
            // pair shows this batch's counts.
            labelTotalCont.Content   = pi.Containers.ToString();
            labelTDUS.Content        = pi.DoseUnits.ToString();
            labelCont.Content        = si.Containers;
            labelDUS.Content         = si.DoseUnits;

            // A product without dose units can only be reduced by whole containers, so the
            // dose-unit option is switched off.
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
            
            removeID = item.Id;
            textBoxNewStock.Focus();
            output          = new StockItemReturn();
            output.hasChanged = false;
        }

        private void buttonUpdate_Click(object sender, RoutedEventArgs e)
        {
            int qtyEntered = Z.toInt(textBoxNewStock.Text);
            // An entry of 0 leaves the window open and writes nothing.
            if (qtyEntered == 0) return;

            int qtyContainers = 0;
            int qtyDoseUnits = 0;

            // The limit is this batch's stock in the chosen unit. With 3 containers in the batch,
            // entering 5 warns, resets the box to 0 and returns before anything is saved.
            if (radioButtonContainers.IsChecked == true)
            {
                if (qtyEntered > si.Containers)
                {
                    Z.show_warning("Quantity specified is greated than available stock.");
                    textBoxNewStock.Text = "0";
                    return;
                }
                qtyContainers = Z.toInt(textBoxNewStock.Text);
                qtyDoseUnits = 0;
            }
            else if (radioButtonDoseUnits.IsChecked == true)
            {
                qtyContainers = 0;
                qtyDoseUnits = Z.toInt(textBoxNewStock.Text);
                if (qtyEntered > si.DoseUnits)
                {
                    Z.show_warning("Quantity specified is greated than available stock.");
                    textBoxNewStock.Text = "0";
                    return;
                }
            }


            // The same amounts come off both the batch and the product record so their counts stay
            // in step, and each is saved separately.
            si.StockSubtract(qtyContainers, qtyDoseUnits);
            si.Save();

            pi.StockSubtract(qtyContainers, qtyDoseUnits);
            pi.Save();

            // Checked after both saves, so declining the prompt leaves an empty batch stored.
            if (si.DoseUnits == 0 && si.Containers == 0)
                if (Z.show_question("This batch has been depleted. Do you want to delete it?", "Delete")) si.Delete(removeID);

            output.hasChanged = true;
            this.Close();
        }

        private void textBoxNewStock_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Return submits only when the box has text, so an empty box is ignored.
                if (!String.IsNullOrEmpty(textBoxNewStock.Text)) buttonUpdate_Click(sender, e);
            }
        }
    }
}
