/*
 * Edits one product record in a modal window and hands the result back through the public output
 * field. The static ShowDialog overloads build the window, block until it closes, and then return
 * output. The parameterless overload starts a blank record, and the other loads an existing record
 * by id. UpdateUI copies the record into the form, and UpdateVar copies the form back into the
 * record. Callers read the outcome from output: summary fields after a save, an Id of "DELETE"
 * after a delete, and the object as first constructed if the window is closed any other way.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using LibZaeem;

namespace ECManager
{
    public class ProductItemAddDialog
    {
        public static ProductManager.ProductItemListCtrl ShowDialog()
        {
            ProductItemAdd d1 = new ProductItemAdd(); d1.ShowDialog();
            return d1.output;
        }

        public static ProductManager.ProductItemListCtrl ShowDialog(string PItemId)
        {
            ProductItemAdd d1 = new ProductItemAdd(PItemId); d1.ShowDialog();
            return d1.output;
        }
    }

    /// <summary>
    /// Interaction logic for ProductItemAdd.xaml
    /// </summary>
    public partial class ProductItemAdd : Window
    {
        /// <summary>
        /// Both constructors create this object, so neither ShowDialog overload returns null even
        /// if the user closes the window without acting.
        /// </summary>
        public ProductManager.ProductItemListCtrl output;
        /// <summary>
        /// The single record instance that New, Open, Save and Delete all act on, shared by every
        /// handler in the window.
        /// </summary>
        ProductItem item = new ProductItem();

        public ProductItemAdd()
        {
            InitializeComponent();
            output = new ProductManager.ProductItemListCtrl();
            item.New();
            this.buttonSave.IsEnabled = true;
            this.buttonDelete.IsEnabled = false;
            this.buttonClone.IsEnabled = false;
        }

        public ProductItemAdd(string PitemId)
        {
            InitializeComponent();
            output = new ProductManager.ProductItemListCtrl();
            // The record is loaded before UpdateUI so the form shows the stored values. The
            // new-record constructor skips UpdateUI, so its form keeps the defaults from the XAML.
            item.Open(PitemId);
            UpdateUI();
            this.buttonSave.IsEnabled = true;
            this.buttonDelete.IsEnabled = true;
            this.buttonClone.IsEnabled = true;
        }

        #region Update Variables

        private void UpdateUI()
        {
            textBoxDrugName.Text = item.DrugName;
            textBoxTradeName.Text = item.TradeName;
            textBoxDosageForm.Text = item.DosageForm;
            textBoxStrength.Text = item.Strength;
            textBoxPackSize.Text = item.PackSize.ToString();
            textBoxCategory.Text = item.Category;
            textBoxSchedule.Text = item.Schedule;
            textBoxContainers.Text = item.Containers.ToString();
            textBoxDoseUnits.Text = item.DoseUnits.ToString();
            textBoxMinContainers.Text = item.MinContainers.ToString();
            textBoxMinDoseUnits.Text = item.MinDoseUnits.ToString();
            textBoxUnits.Text = item.Units;
            textBoxFlags.Text = item.Flags; 
            checkBoxHasDoseUnits.IsChecked = item.HasDoseUnits;
        }

        /// <summary>
        /// Upper-cases drug name, trade name and strength, so "para" is stored as "PARA". The four
        /// count boxes are converted with Z.toInt, and the other fields are stored as typed.
        /// </summary>
        private void UpdateVar()
        {
            item.DrugName = textBoxDrugName.Text.ToUpper();
            item.TradeName = textBoxTradeName.Text.ToUpper();
            item.DosageForm = textBoxDosageForm.Text;
            item.Strength = textBoxStrength.Text.ToUpper();
            item.PackSize = textBoxPackSize.Text;
            item.Category = textBoxCategory.Text;
            item.Schedule = textBoxSchedule.Text;
            item.Containers = Z.toInt(textBoxContainers.Text);
            item.DoseUnits = Z.toInt(textBoxDoseUnits.Text);
            item.MinContainers = Z.toInt(textBoxMinContainers.Text);
            item.MinDoseUnits = Z.toInt(textBoxMinDoseUnits.Text);
            item.Units = textBoxUnits.Text;
            item.Flags = textBoxFlags.Text;
            item.HasDoseUnits = (bool)checkBoxHasDoseUnits.IsChecked;
        }
        #endregion

        /// <summary>
        /// UpdateVar runs before Save so that the typed values are what gets stored. output is
        /// filled afterwards so it carries the record's Id once saved.
        /// </summary>
        private void buttonSave_Click(object sender, RoutedEventArgs e)
        {
            UpdateVar();
            item.Save();
            output.Id = item.Id;
            output.Name = item.DrugName;
            output.DosageForm = item.DosageForm;
            output.Strength = item.Strength;
            output.Category = item.Category;
            output.PackSize = item.PackSize;
            output.Schedule = item.Schedule;
            output.TradeName = item.TradeName;
            this.Close();

        }

        private void buttonDelete_Click(object sender, RoutedEventArgs e)
        {
            if (Z.show_question("Are you sure you want to delete product?", "Delete"))
            {
                item.Delete(item.Id);
                // A marker id that tells the caller the record was removed rather than saved.
                output.Id = "DELETE";
                this.Close();
            }
        }

        /// <summary>
        /// Clones by starting a new record while leaving the form filled in. Only the container and
        /// dose-unit counts are reset to 0, and the next Save copies the remaining fields into the
        /// new record. Delete and Clone are switched off until that Save.
        /// </summary>
        private void buttonClone_Click(object sender, RoutedEventArgs e)
        {
            item.New();
            this.textBoxContainers.Text = "0";
            this.textBoxDoseUnits.Text = "0";
            this.textBoxDrugName.Focus();
            scrollViewer1.ScrollToTop();

            this.buttonSave.IsEnabled = true;
            this.buttonDelete.IsEnabled = false;
            this.buttonClone.IsEnabled = false;
        }
    }
}
