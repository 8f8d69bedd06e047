/*
 * Shows a window listing product rows from the ProductItem table of the Access database, ordered
 * by name, strength, dosage form and pack size, with a name-prefix filter and add and edit
 * actions. Each action rebuilds the same ProductList instance through ReadDataBase and then calls
 * listView1.Items.Refresh. That refresh is needed because the list view is bound once to that
 * plain List, which raises no change notifications. ProductManagerDialog opens the window modally.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Shell;


using Microsoft.Win32;

using System.Data;
using System.Data.OleDb;

using LibZaeem;

namespace ECManager
{
    public partial class ProductManager : Window
    {
        /// <summary>
        /// One list row, with every column kept as the text from that database field's ToString.
        /// </summary>
        public class ProductItemListCtrl
        {
            public string Id { get; set; }
            public string Name { get; set; }
            public string Strength { get; set; }
            public string DosageForm { get; set; }
            public string Category { get; set; }
            public string TradeName { get; set; }
            public string Schedule { get; set; }
            public string PackSize { get; set; }
        }

        private List<ProductItemListCtrl> ProductList = new List<ProductItemListCtrl>();

        public ProductManager()
        {
            InitializeComponent();

            ReadDataBase("SELECT * FROM ProductItem ORDER BY DrugName, Strength, DosageForm, PackSize ASC");
            listView1.ItemsSource = ProductList;
        }

        /// <summary>
        /// Opens the database, runs the query and closes it before the list is touched. The list is
        /// cleared and refilled only when the result is non-null, so a null result leaves the
        /// previous rows in place. Callers refresh the list view afterwards.
        /// </summary>
        private void ReadDataBase(string SqlCmd)
        {
            ZOleDB db = new ZOleDB("EmergencyCupboard.accdb");
            db.Open();
            DataRow[] dr = db.ExecuteCommandReturn(SqlCmd);
            db.Close();

            if(dr != null)
            {
                ProductList.Clear();
                for (int i = 0; i < dr.Length; i++)
                {
                    ProductList.Add(new ProductItemListCtrl()
                    {
                        Id = dr[i]["Id"].ToString(),
                        Name = dr[i]["DrugName"].ToString(),
                        TradeName = dr[i]["TradeName"].ToString(),
                        Strength = dr[i]["Strength"].ToString(),
                        DosageForm = dr[i]["DosageForm"].ToString(),
                        Category = dr[i]["Category"].ToString(),
                        Schedule = dr[i]["Schedule"].ToString(),
                        PackSize = dr[i]["PackSize"].ToString()
                    });
                }
            }
        }

        private void buttonAdd_Click(object sender, RoutedEventArgs e)
        {
            ProductItemListCtrl ret = ProductItemAddDialog.ShowDialog();
            // The list is reloaded only when the dialog returns a product with a non-empty Id;
            // otherwise the current rows stay.
            if (!string.IsNullOrEmpty(ret.Id))
            {
                ReadDataBase("SELECT * FROM ProductItem ORDER BY DrugName, Strength, DosageForm, PackSize ASC");
            }
            listView1.Items.Refresh();
        }

        private void buttonEdit_Click(object sender, RoutedEventArgs e)
        {
            ProductItemListCtrl selected = (ProductItemListCtrl)listView1.SelectedItem;
            // Nothing happens when no row is selected; double-click and Enter on the list reuse
            // this method.
            if(selected != null)
            {
                ProductItemListCtrl ret = ProductItemAddDialog.ShowDialog(selected.Id);
                if (!string.IsNullOrEmpty(ret.Id))
                {
                    ReadDataBase("SELECT * FROM ProductItem ORDER BY DrugName, Strength, DosageForm, PackSize ASC");
                }
                listView1.Items.Refresh();
            }
        }

        private void listView1_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            buttonEdit_Click(sender, e);
        }

        private void listView1_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.Key == Key.Return)
            {
                buttonEdit_Click(sender, e);
            }
        }

        private void buttonClear_Click(object sender, RoutedEventArgs e)
        {
            textBoxFilter.Text = "";
            ReadDataBase("SELECT * FROM ProductItem ORDER BY DrugName, Strength, DosageForm, PackSize ASC");
            listView1.Items.Refresh();
        }

        private void buttonFilter_Click(object sender, RoutedEventArgs e)
        {
            // Matches names that start with the typed text. Single quotes are doubled so the text
            // stays inside the SQL string literal, and the trailing % makes LIKE a prefix match.
            // An empty box therefore matches every row.
            ReadDataBase("SELECT * FROM ProductItem WHERE DrugName LIKE '" + textBoxFilter.Text.Replace("'", "''") + "%' ORDER BY DrugName, Strength, DosageForm, PackSize ASC");
            listView1.Items.Refresh();
        }

        private void textBoxFilter_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Return) return;
            // Same query as buttonFilter_Click, run only when Enter is pressed in the filter box.
            ReadDataBase("SELECT * FROM ProductItem WHERE DrugName LIKE '" + textBoxFilter.Text.Replace("'", "''") + "%' ORDER BY DrugName, Strength, DosageForm, PackSize ASC");
            listView1.Items.Refresh();
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Any key pressed while focus is elsewhere in the window moves focus to the filter
            // box.
            if (!textBoxFilter.IsFocused)
            {
                textBoxFilter.Focus();
            }
        }
    }

    public class ProductManagerDialog
    {
        public static void ShowDialog()
        {
            ProductManager dialog = new ProductManager();
            dialog.ShowDialog();
        }
    }
}
