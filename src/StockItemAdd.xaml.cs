/*
 * Window code for booking new stock of a product. The user picks a product, which fills the labels
 * and sets which units may be chosen, then enters an amount, a batch number and an expiry date. On
 * update, a batch already recorded for that product can be merged into; otherwise a new StockItem
 * row is written. Either way the product's totals grow by the same amount and are saved. The
 * result is left in output for the caller, and labels may be printed after the window closes.
 */
using System;
using LibZaeem;

namespace ECManager
{
    public partial class StockItemAdd
    {

		/// <summary>
		/// Stays null unless an update completes.
		/// </summary>
		public StockItemListCtrl output;

		/// <summary>
		/// Both objects are reused across product selections in the same window.
		/// </summary>
		private StockItem si = new StockItem();
		private ProductItem pi = new ProductItem();

		public StockItemAdd()
		{
			InitializeComponent();
			labelItem.Content = "";
			labelTotalCont.Content = "";
			labelTDUS.Content = "";
			buttonSelect.Focus();
			checkBoxSeriallabel.IsChecked = false;
			checkBoxSeriallabel.IsEnabled = false;
			groupBox1.IsEnabled = false;
			// The product is asked for at once. If it is cancelled, groupBox1 stays disabled until
			// buttonSelect picks one.
			OpenProduct();
		}

		// Ask the user to select a product
		private void OpenProduct() {
			string id = ProductItemSelectDialog.ShowDialog();
			if (id != null && id != "") {
				pi.Open(id);
				// The medicine label is ticked by default only for these two dosage forms.
				if (pi.DosageForm == "Tablets" || pi.DosageForm == "Capsules" ) {
					checkBoxMedLabel.IsChecked = true;
				} else {
					checkBoxMedLabel.IsChecked = false;
				}
				groupBox1.IsEnabled = true;
				// A product without dose units can only be booked in containers.
				if (pi.HasDoseUnits == false) {
					radioButtonDoseUnits.IsEnabled = false;
					radioButtonContainers.IsChecked = true;
				} else {
					radioButtonDoseUnits.IsEnabled = true;
					radioButtonDoseUnits.IsChecked = true;
				}
				// For example, "Paracetamol", "500mg" and "Tablets" give "Paracetamol 500mg
				// Tablets".
				si.ProductDescription = pi.DrugName + " " + pi.Strength + " " + pi.DosageForm;
				si.ProductItemId = pi.Id;
				si.Category = pi.Category;

				labelItem.Content = si.ProductDescription;
				// These labels show the product's totals before the new stock is added.
				labelTotalCont.Content = pi.Containers.ToString();
				labelTDUS.Content = pi.DoseUnits.ToString();
				datePickerExpiry.SelectedDate = DateTime.Today;
				textBoxNewStock.Focus();
			}
		}

		private void buttonSelect_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			// Repeats the steps of OpenProduct so the user can change the product.
			string id = ProductItemSelectDialog.ShowDialog();
			if (id != null && id != "") {
				pi.Open(id);
				if (pi.DosageForm == "Tablets" || pi.DosageForm == "Capsules" ) {
					checkBoxMedLabel.IsChecked = true;
				} else {
					checkBoxMedLabel.IsChecked = false;
				}
				groupBox1.IsEnabled = true;
				if (pi.HasDoseUnits == false) {
					radioButtonDoseUnits.IsEnabled = false;
					radioButtonContainers.IsChecked = true;
				} else {
					radioButtonDoseUnits.IsEnabled = true;
					radioButtonDoseUnits.IsChecked = true;
				}
				si.ProductDescription = pi.DrugName + " " + pi.Strength + " " + pi.DosageForm;
				si.ProductItemId = pi.Id;
				si.Category = pi.Category;

				labelItem.Content = si.ProductDescription;
				labelTotalCont.Content = pi.Containers.ToString();
				labelTDUS.Content = pi.DoseUnits.ToString();
				datePickerExpiry.SelectedDate = DateTime.Today;
				textBoxNewStock.Focus();
			}
		}

		private void buttonUpdate_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			// Nothing is saved until a product is chosen, a batch number is entered and an expiry
			// date is picked.
			if (pi.DrugName == "" || textBoxBN.Text == "" || datePickerExpiry.SelectedDate == null) {
				return;
			}

			// Generate the expiry date here so we can sort in the database
			si.ExpiryDate = datePickerExpiry.SelectedDate.Value.ToString("yyyy/MM/dd");
			si.BatchNumber = textBoxBN.Text;

			int containers = 0;
			int doseunits = 0;

			// The amount goes to only one of the two counts. If neither button is checked, both
			// stay 0.
			if (radioButtonContainers.IsChecked == true) {
				containers = Z.toInt(textBoxNewStock.Text);
				doseunits = 0;
			} else if (radioButtonDoseUnits.IsChecked == true) {
				containers = 0;
				doseunits = Z.toInt(textBoxNewStock.Text);
			}

			// Does the batch number already exist for this product?
			ZOleDB db = new ZOleDB("EmergencyCupboard.accdb");
			db.Open();
			// Single quotes are doubled so that ids and batch numbers containing an apostrophe
			// still match.
			System.Data.DataRow[] rows = db.ExecuteCommandReturn("SELECT * FROM StockItem WHERE ProductItemId = '" + si.ProductItemId.Replace("'", "''") + "' AND BatchNumber = '" + si.BatchNumber.Replace("'", "''") + "'");
			db.Close();
			if (rows.Length > 0) {
				if (Z.show_question("This batch number already exists. Do you want to merge stock levels from this batch?", "Merge") == true) {
					// Opening the existing batch replaces the typed expiry date and description
					// with the stored ones.
					si.Open(rows[0]["Id"].ToString());
					si.StockAdd(containers, doseunits);
					si.Save();
				} else {
					// Declining saves nothing, and the window stays open.
					return;
				}

			} else {
				// Update the stock levels
				si.StockAdd(containers, doseunits);
				// Id is still blank here, so Save creates a new record with a fresh Id and today's
				// date.
				si.Save();
			}

			// Update the product item
			pi.StockAdd(containers, doseunits);
			// The product's totals rise by the amount entered, in both the merge and the new-batch
			// case.
			pi.Save();

			// Reset the data on the form
			output = new StockItemListCtrl();
			output.Id = si.Id;
			output.ProductDescription = si.ProductDescription;
			output.ProductItemId = si.ProductItemId;
			output.ExpiryDate = si.ExpiryDate;
			output.BatchNumber = si.BatchNumber;
			output.Category = si.Category;
			// After a merge these are the batch's combined totals, not just the amount added.
			output.Containers = si.Containers;
			output.DoseUnits = si.DoseUnits;
			output.DateAdded = si.DateAdded;
			Close();

			if (checkBoxMedLabel.IsChecked == true) {
				string num = Z.get_string("How many dose units to print?", "Dose Units", "");
				// The number typed here is passed on as text without any check.
				PrintLabels.PrintLabelMedicine(output, num);
			}
			if (checkBoxSeriallabel.IsChecked == true) {
				// The label count is the raw amount entered, whether it was counted in containers
				// or in dose units.
				PrintLabels.PrintLabelSerial(output, Z.toInt(textBoxNewStock.Text));
			}

		}
    }
}
