/*
 * Lets the user pick a product from the database and returns its id. ReadDataBase queries the
 * Access file, closes the connection, and refills listItems, the list bound to the list view. A
 * plain List sends no change notices, so every handler that queries again calls Items.Refresh
 * afterwards. Filtering is a prefix match on DrugName. Choosing an item by button, double-click or
 * Return sets output and closes the window.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using LibZaeem;

namespace ECManager
{
    public class ProductItemListSelectCtrl
    {
        public string Id { get; set; }

        public string ProductDescription { get; set; }

        public string Category { get; set; }

        public string Schedule { get; set; }

        public string PackSize { get; set; }
    }

    public class ProductItemSelectDialog
    {
        public static string ShowDialog()
        {
            ProductItemSelect d1 = new ProductItemSelect(); d1.ShowDialog();
            return d1.output;
        }
    }

    /// <summary>
    /// Interaction logic for ProductItemSelect.xaml
    /// </summary>
    public partial class ProductItemSelect : Window
    {
        /// <summary>
        /// Stays null if the window closes without a selection, and
        /// ProductItemSelectDialog.ShowDialog then returns that null.
        /// </summary>
        public string output;

        private List<ProductItemListSelectCtrl> listItems = new List<ProductItemListSelectCtrl>();

        public ProductItemSelect()
        {
            InitializeComponent();

            ReadDataBase("SELECT * FROM ProductItem ORDER BY DrugName ASC");
            this.listView1.ItemsSource = listItems;
        }

        private void ReadDataBase(string SqlCmd)
        {
            ZOleDB OleDB = new ZOleDB("EmergencyCupboard.accdb");
            OleDB.Open();

            DataRow[] ItemRows = OleDB.ExecuteCommandReturn(SqlCmd);

            OleDB.Close();
            // A null result leaves the previous rows in place. Otherwise the list is cleared first
            // so that repeated filters do not pile up rows.
            if (ItemRows != null)
            {
                listItems.Clear();
                for (int i = 0; i < ItemRows.Length; i++)
                {
                    // The description joins name, strength and form with spaces, so "PARACETAMOL",
                    // "500MG" and "TABLET" become "PARACETAMOL 500MG TABLET".
                    ProductItemListSelectCtrl row = new ProductItemListSelectCtrl
                    {
                        Id = ItemRows[i]["Id"].ToString(),
                        ProductDescription = ItemRows[i]["DrugName"].ToString() + " " + ItemRows[i]["Strength"].ToString() + " " + ItemRows[i]["DosageForm"].ToString(),
                        Category = ItemRows[i]["Category"].ToString(),
                        Schedule = ItemRows[i]["Schedule"].ToString(),
                        PackSize = ItemRows[i]["PackSize"].ToString()
                    };
                    listItems.Add(row);
                }
            }
        }

        private void buttonSelect_Click(object sender, RoutedEventArgs e)
        {
            ProductItemListSelectCtrl item = (ProductItemListSelectCtrl)(listView1.SelectedItem);
            if (item != null)
                if (!String.IsNullOrEmpty(item.Id))
                {
                    output = item.Id;
                    this.Close();
                }
        }

        private void listView1_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.buttonSelect_Click(sender, e);
        }

        private void listView1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                this.buttonSelect_Click(sender, e);
            }
        }

        private void buttonFilter_Click(object sender, RoutedEventArgs e)
        {
            // Single quotes are doubled so the filter stays inside the SQL string literal. Typing
            // O'B gives LIKE 'O''B%', which matches names beginning with O'B.
            ReadDataBase("SELECT * FROM ProductItem WHERE DrugName LIKE '" + textBoxFilter.Text.Replace("'", "''") + "%' ORDER BY DrugName ASC");
            listView1.Items.Refresh();
        }

        private void textBoxFilter_KeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.Return)
            {
                ReadDataBase("SELECT * FROM ProductItem WHERE DrugName LIKE '" + textBoxFilter.Text.Replace("'", "''") + "%' ORDER BY DrugName ASC");
                listView1.Items.Refresh();
            }
        }

        private void buttonClear_Click(object sender, RoutedEventArgs e)
        {
            textBoxFilter.Text = "";
            ReadDataBase("SELECT * FROM ProductItem ORDER BY DrugName ASC");
            listView1.Items.Refresh();
        }

        /// <summary>
        /// Any key pressed while the filter box lacks focus moves focus there, so later keystrokes
        /// go into the filter.
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (!textBoxFilter.IsFocused)
            {
                textBoxFilter.Focus();
            }
        }
    }
}
