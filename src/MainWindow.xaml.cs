/*
 * Runs a stock list window that loads StockItem rows from the EmergencyCupboard.accdb database
 * into a list bound to the list view, after a login check. Every reload goes through ReadDataBase,
 * which clears and refills the shared StockList. Each caller then calls listView1.Items.Refresh so
 * the view shows the new contents. Filters, radio buttons and the add, edit and remove dialogs
 * each trigger a reload with their own query. A separate thread compares version numbers for
 * updates. The print button builds a text report of expired and short dated stock in
 * stringToPrint, which PrintEvent sends to the printer page by page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LibZaeem;
using System.Data;

namespace ECManager
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// The one list instance bound as the list view's ItemsSource. It is cleared and refilled
        /// in place rather than replaced, so the binding keeps pointing at it. A List raises no
        /// change notifications, so each refill must be followed by Items.Refresh.
        /// </summary>
        List<StockItemListCtrl> StockList = new List<StockItemListCtrl>();
        /// <summary>
        /// Report text shared by two methods: buttonPrintExpired_Click fills it, and PrintEvent
        /// cuts off the printed part after each page. It is empty once the last page has printed.
        /// </summary>
        string stringToPrint = "";

        /// <summary>
        /// Holds the report fields copied from one stock row, kept between reading the rows and
        /// building the print tables. Category is filled but never printed as a column; the rows
        /// only arrive grouped by it through the query's ordering.
        /// </summary>
        struct reportItem
        {
            public string ProductDescription;
            public string ExpiryDate;
            public string BatchNumber;
            public string Category;
            public int Containers;
            public int DoseUnits;
        }


        /// <summary>
        /// Startup order is: seed the password entry, check the login, then build the UI, load all
        /// stock and start the update check. The UI is built only when the login matches.
        /// </summary>
        public MainWindow()
        {
            // write the encoded default password to the file if it does not exist.
            if (!Z.ini_section_exists("ecman.ini", "LOGIN", "Password"))
            {
                Z.ini_value_write("ecman.ini", "LOGIN", "Password", Z.b64encode("apple"));
            }

            // display login box.
            LoginBox.Credentials Credentials = LoginDialog.Show();
            string username = Z.ini_value_read("ecman.ini", "LOGIN", "Username");
            string password = Z.b64decode(Z.ini_value_read("ecman.ini", "LOGIN", "Password"));
            // Both values must match exactly, compared as case-sensitive strings. On a mismatch
            // InitializeComponent is never called and the process ends, so no window content is
            // created.
            if (Credentials.Username == username && Credentials.Password == password)
            {
                // Every control used below exists only after this call, which is why it sits
                // inside the success branch.
                InitializeComponent();
                radioButtonShowAll.IsChecked = true;
                radioButtonDesc.IsChecked = true;
                // Loads every row, earliest expiry first with ties ordered by description. Show
                // All, Clear and the post-dialog reloads use this same query.
                ReadDataBase("SELECT * FROM StockItem ORDER BY ExpiryDate, ProductDescription ASC");

                // Binding comes after the first load, so the view starts with the rows just read.
                listView1.ItemsSource = StockList;

                // The update check runs off the UI thread so a slow or missing connection does not
                // hold up the window. A new Thread is a foreground thread by default, so the
                // process stays alive until the check finishes.
                System.Threading.Thread thr = new System.Threading.Thread(delegate() {
                    CheckForUpdates();
                });
                thr.Start();
            }
            else
            {
                Z.show_warning("The user name or password is not correct.");
                // Environment.Exit stops the process here, so the constructor never returns and no
                // window is shown.
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Compares a version number downloaded over HTTP with the stored one and, when the
        /// downloaded one is larger, offers to hand over to an updater. For example, stored 1 and
        /// downloaded 2 prompts the user; an equal or smaller downloaded number does nothing.
        /// </summary>
        private void CheckForUpdates()
        {
            //create the version number.
            if (!Z.ini_section_exists("ecman.ini", "SETTINGS", "Version"))
            {
                // Seeds version 1 before the comparison below so there is a stored value on first
                // run.
                Z.ini_value_write("ecman.ini", "SETTINGS", "Version", "1");
            }

            // Any failure in downloading, converting or launching lands in the catch below, which
            // only writes the message to the console. The check then ends quietly and the app
            // keeps running.
            try
            {
                using (WebClient client = new WebClient())
                {
                    int onlineVersionNumber = Z.toInt(client.DownloadString("http://updates.example/ecmanver.txt"));
                    int currentVersionNumber = Z.toInt(Z.ini_value_read("ecman.ini", "SETTINGS", "Version"));
                    // check the version numbers.
                    if (onlineVersionNumber > currentVersionNumber)
                    {
                        // yes, ask to update app.
                        if (Z.show_question("An update is available.\nDo you want to update now?", ""))
                        {
                            // check if updater tool is available.
                            if (Z.file_exists("UpdaterTool.exe"))
                            {
                                // open the tool then close this app.
                                Z.execute_shell("UpdaterTool.exe");
                                // Called from the update thread, Environment.Exit still ends the
                                // whole process, UI included.
                                Environment.Exit(0);
                            }
                            else
                            {
                                // open the download website.
                                Z.execute_shell("start http://updates.example");
                                Environment.Exit(0);
                            }
                        }

                    }
                } //network connection ends.
            } //no network connection to server.
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Runs the given query on a connection opened and closed for this call only, then rebuilds
        /// StockList from the returned rows. When the result is null the list is left as it was, so
        /// the view keeps showing the previous rows; an empty array clears it. The expiry flags are
        /// computed against the date at load time and change only on the next reload.
        /// </summary>
        private void ReadDataBase(string SqlCmd)
        {
            ZOleDB zoleDB = new ZOleDB("EmergencyCupboard.accdb");
            zoleDB.Open();
            DataRow[] Items = zoleDB.ExecuteCommandReturn(SqlCmd);
            zoleDB.Close();
            if (Items != null)
            {
                // Clearing happens only here, after a non-null result, so a failed or null query
                // never empties the view.
                StockList.Clear();
                for (int i = 0; i < Items.Length; i++)
                {
                    // The expiry text is parsed once per row and used only for the two flags
                    // below; the view shows the raw string.
                    DateTime exp = Z.calendar_date_format(Items[i]["ExpiryDate"].ToString(), "yyyy/MM/dd");

                    StockList.Add(new StockItemListCtrl
                    {
                        Id = Items[i]["Id"].ToString(),
                        ProductItemId = Items[i]["ProductItemId"].ToString(),
                        ProductDescription = Items[i]["ProductDescription"].ToString(),
                        ExpiryDate = Items[i]["ExpiryDate"].ToString(),
                        BatchNumber = Items[i]["BatchNumber"].ToString(),
                        Category = Items[i]["Category"].ToString(),
                        DateAdded = Items[i]["DateAdded"].ToString(),
                        Containers = Z.toInt(Items[i]["Containers"].ToString()),
                        DoseUnits = Z.toInt(Items[i]["DoseUnits"].ToString()),
                        IsExpired = exp <= DateTime.Today, //expired if the expiry date is less than or equal today's date.
                        IsShortDated = exp > DateTime.Today && exp <= DateTime.Today.AddMonths(3) //short dated if the expiry date is greater than today and less than or equal three months from today.
                    });
                }
            }
        }

        /// <summary>
        /// Reloads only when the add dialog returns an item; a null result leaves the list
        /// untouched.
        /// </summary>
        private void buttonAdd_Click(object sender, RoutedEventArgs e)
        {
            StockItemListCtrl item = StockItemAddDialog.ShowDialog();
            if (item != null)
            {
                ReadDataBase("SELECT * FROM StockItem ORDER BY ExpiryDate, ProductDescription ASC");
                listView1.Items.Refresh();
            }
        }

        /// <summary>
        /// Acts only on the current selection; with nothing selected the click does nothing.
        /// Double-click and Return in the list also reach this handler.
        /// </summary>
        private void buttonRemove_Click(object sender, RoutedEventArgs e)
        {
            StockItemListCtrl sic = (StockItemListCtrl)listView1.SelectedItem;
            if (sic != null)
            {
                StockItemReturn sir = StockItemRemoveDialog.ShowDialog(sic);
                if (sir.hasChanged)
                {
                    ReadDataBase("SELECT * FROM StockItem ORDER BY ExpiryDate, ProductDescription ASC");
                    listView1.Items.Refresh();
                }
            }
        }

        /// <summary>
        /// Needs no selection, unlike the selection-based handlers. It checks for a null dialog
        /// result before reading hasChanged.
        /// </summary>
        private void buttonRemById_Click(object sender, RoutedEventArgs e)
        {
            StockItemReturn sir = StockItemRemoveByIdDialog.ShowDialog();
            if (sir != null)
            {
                if (sir.hasChanged)
                {
                    ReadDataBase("SELECT * FROM StockItem ORDER BY ExpiryDate, ProductDescription ASC");
                    listView1.Items.Refresh();
                }
            }
        }

        /// <summary>
        /// Same flow as removal: open the dialog on the selected row, then do a full reload only if
        /// the dialog reports a change.
        /// </summary>
        private void buttonEdit_Click(object sender, RoutedEventArgs e)
        {
            StockItemListCtrl sic = (StockItemListCtrl)listView1.SelectedItem;
            if (sic != null)
            {
                StockItemReturn sir = StockItemEditDialog.ShowDialog(sic);
                if (sir.hasChanged)
                {
                    ReadDataBase("SELECT * FROM StockItem ORDER BY ExpiryDate, ProductDescription ASC");
                    listView1.Items.Refresh();
                }
            }
        }

        private void buttonManage_Click(object sender, RoutedEventArgs e)
        {
            // No reload follows, so changes made here appear in the list only on its next reload.
            ProductManagerDialog.ShowDialog();
        }


        /// <summary>
        /// Reloads every row, which drops the effect of any text filter but leaves the filter text
        /// in the box.
        /// </summary>
        private void radioButtonShowAll_Checked(object sender, RoutedEventArgs e)
        {
            //show everything...
            ReadDataBase("SELECT * FROM StockItem ORDER BY ExpiryDate, ProductDescription ASC");
            listView1.Items.Refresh();
        }

        /// <summary>
        /// The cutoff is the first day of the month two months ahead, compared with &lt;. For a day
        /// in month M it is the first day of M+2, so expiries in M and M+1 are listed. There is no
        /// lower bound, so items already expired are listed too.
        /// </summary>
        private void radioButtonShowOne_Checked(object sender, RoutedEventArgs e)
        {
            //show items that will expire in one month from current month.
            DateTime dt = new DateTime(Z.current_year, Z.current_month, 1);
            dt = dt.AddMonths(2);
            ReadDataBase("SELECT * FROM StockItem WHERE ExpiryDate < '" + dt.ToString("yyyy/MM/dd") + "' ORDER BY ExpiryDate, ProductDescription ASC");
            listView1.Items.Refresh();
        }

        /// <summary>
        /// Same pattern with a four-month offset: for month M the cutoff is the first day of M+4,
        /// so the current month and the next three are included.
        /// </summary>
        private void radioButtonShowThree_Checked(object sender, RoutedEventArgs e)
        {
            //show items that will expire in three months from current month.
            DateTime dt = new DateTime(Z.current_year, Z.current_month, 1);
            dt = dt.AddMonths(4);
            ReadDataBase("SELECT * FROM StockItem WHERE ExpiryDate < '" + dt.ToString("yyyy/MM/dd") + "' ORDER BY ExpiryDate, ProductDescription ASC");
            listView1.Items.Refresh();
        }

        /// <summary>
        /// Seven-month offset: the current month plus the next six are included.
        /// </summary>
        private void radioButtonShowSix_Checked(object sender, RoutedEventArgs e)
        {
            //show items that will expire in six months from current month.
            DateTime dt = new DateTime(Z.current_year, Z.current_month, 1);
            dt = dt.AddMonths(7);
            ReadDataBase("SELECT * FROM StockItem WHERE ExpiryDate < '" + dt.ToString("yyyy/MM/dd") + "' ORDER BY ExpiryDate, ProductDescription ASC");
            listView1.Items.Refresh();
        }

        /// <summary>
        /// Uses the same boundary as IsExpired in ReadDataBase, so an item expiring today counts as
        /// expired.
        /// </summary>
        private void radioButtonExpired_Checked(object sender, RoutedEventArgs e)
        {
            //show items that has expired. ie.. expirydate <= today().
            ReadDataBase("SELECT * FROM StockItem WHERE ExpiryDate <= '" + DateTime.Today.ToString("yyyy/MM/dd") + "' ORDER BY ExpiryDate, ProductDescription ASC");
            listView1.Items.Refresh();
        }

        /// <summary>
        /// Double-clicking a row opens the remove dialog for the selected item, the same as the
        /// Remove button.
        /// </summary>
        private void listView1_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            buttonRemove_Click(sender, e);
        }

        private void listView1_KeyDown(object sender, KeyEventArgs e)
        {
            // Return does the same as the Remove button; all other keys are ignored.
            if (e.Key == Key.Return)
            {
                buttonRemove_Click(sender, e);
            }
        }

        /// <summary>
        /// Builds a starts-with match on the column picked by the radio buttons: the text abc gives
        /// LIKE 'abc%'. Doubling single quotes keeps the typed text inside the SQL string literal,
        /// so it's becomes it''s. If none of the three buttons is checked, no query runs and the
        /// refresh just redraws the current list.
        /// </summary>
        private void buttonFilter_Click(object sender, RoutedEventArgs e)
        {
            string filter = textBoxFilter.Text.Replace("'", "''");
            if (radioButtonDesc.IsChecked == true)
                ReadDataBase("SELECT * FROM StockItem WHERE ProductDescription LIKE '" + filter + "%' ORDER BY ExpiryDate, ProductDescription ASC");
            else if (radioButtonBN.IsChecked == true)
                ReadDataBase("SELECT * FROM StockItem WHERE BatchNumber LIKE '" + filter + "%' ORDER BY ExpiryDate, ProductDescription ASC");
            else if (radioButtonId.IsChecked == true)
                ReadDataBase("SELECT * FROM StockItem WHERE Id LIKE '" + filter + "%' ORDER BY ExpiryDate, ProductDescription ASC");

            listView1.Items.Refresh();
        }

        /// <summary>
        /// Reloads before checking Show All because Checked fires only on a state change: if Show
        /// All was already checked, no handler would reload. If it was not checked, its handler
        /// reloads a second time with the same query.
        /// </summary>
        private void buttonClear_Click(object sender, RoutedEventArgs e)
        {
            textBoxFilter.Text = "";
            ReadDataBase("SELECT * FROM StockItem ORDER BY ExpiryDate, ProductDescription ASC");
            listView1.Items.Refresh();
            radioButtonShowAll.IsChecked = true;
        }

        /// <summary>
        /// Return in the filter box runs exactly the logic of buttonFilter_Click. The two copies
        /// must be kept in step when either changes.
        /// </summary>
        private void textBoxFilter_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                string filter = textBoxFilter.Text.Replace("'", "''");
                if (radioButtonDesc.IsChecked == true)
                    ReadDataBase("SELECT * FROM StockItem WHERE ProductDescription LIKE '" + filter + "%' ORDER BY ExpiryDate, ProductDescription ASC");
                else if (radioButtonBN.IsChecked == true)
                    ReadDataBase("SELECT * FROM StockItem WHERE BatchNumber LIKE '" + filter + "%' ORDER BY ExpiryDate, ProductDescription ASC");
                else if (radioButtonId.IsChecked == true)
                    ReadDataBase("SELECT * FROM StockItem WHERE Id LIKE '" + filter + "%' ORDER BY ExpiryDate, ProductDescription ASC");

                listView1.Items.Refresh();
            }
        }

        /// <summary>
        /// Builds a two-section report from one query over all stock, sorted by Category first so
        /// rows of a category sit together within each section. A row goes into at most one section
        /// because the two date ranges do not overlap. Rows expiring more than three months ahead
        /// appear in neither. The text is stored in stringToPrint before printing because
        /// PrintEvent reads it from there.
        /// </summary>
        private void buttonPrintExpired_Click(object sender, RoutedEventArgs e)
        {
            ZOleDB zoleDB = new ZOleDB("EmergencyCupboard.accdb");
            zoleDB.Open();
            DataRow[] stockList = zoleDB.ExecuteCommandReturn("SELECT * FROM StockItem ORDER BY Category, ExpiryDate, ProductDescription, BatchNumber ASC");
            zoleDB.Close();
            if (stockList != null)
            {
                List<reportItem> ril = new List<reportItem>(); //for expired products.
                List<reportItem> rils = new List<reportItem>(); //for short dated products.

                for (int i = 0; i < stockList.Length; i++)
                {
                    //get expiry date of this item.
                    DateTime exp = Z.calendar_date_format(stockList[i]["ExpiryDate"].ToString(), "yyyy/MM/dd");

                    //get the dates that are today's date and less than today's date.
                    if (exp <= DateTime.Today)
                    {
                        ril.Add(new reportItem()
                        {
                            ProductDescription = stockList[i]["ProductDescription"].ToString(),
                            ExpiryDate = stockList[i]["ExpiryDate"].ToString(),
                            BatchNumber = stockList[i]["BatchNumber"].ToString(),
                            Category = stockList[i]["Category"].ToString(),
                            Containers = Z.toInt(stockList[i]["Containers"].ToString()),
                            DoseUnits = Z.toInt(stockList[i]["DoseUnits"].ToString())
                        });
                    }

                    //get the dates that are greater than today's date and less than or equal 3 months from today's date.
                    if (exp > DateTime.Today && exp <= DateTime.Today.AddMonths(3))
                    {
                        // With today as day D, an item expiring exactly three months after D still
                        // counts as short dated, and one expiring a day later does not. An item
                        // expiring on D went to the expired list above, not here.
                        rils.Add(new reportItem()
                        {
                            ProductDescription = stockList[i]["ProductDescription"].ToString(),
                            ExpiryDate = stockList[i]["ExpiryDate"].ToString(),
                            BatchNumber = stockList[i]["BatchNumber"].ToString(),
                            Category = stockList[i]["Category"].ToString(),
                            Containers = Z.toInt(stockList[i]["Containers"].ToString()),
                            DoseUnits = Z.toInt(stockList[i]["DoseUnits"].ToString())
                        });
                    }
                }

                // The report is produced when at least one section has rows. An empty section
                // still prints, with Total Items: 0.
                if (ril.Count == 0 && rils.Count == 0)
                {
                    Z.show_message("There are currently no expired or short date stock in the database.");
                    return;
                }

                //design the report.
                //define table columns.
                PrintTable.Column colDescription = new PrintTable.Column { Index = 0, Text = "Description", Width = 44 };
                // The five widths total 91. The same Column objects are shared by both tables, so
                // changing one affects both sections.
                PrintTable.Column colExpiryDate = new PrintTable.Column { Index = 1, Text = "Expiry Date", Width = 12 };
                PrintTable.Column colBatchNumber = new PrintTable.Column { Index = 2, Text = "Batch Number", Width = 13 };
                PrintTable.Column colContainers = new PrintTable.Column { Index = 3, Text = "Containers", Width = 11 };
                PrintTable.Column colDoses = new PrintTable.Column { Index = 4, Text = "Dose Units", Width = 11 };

                //define table
                PrintTable.Table reportTable = new PrintTable.Table();
                reportTable.Columns = new List<PrintTable.Column>();
                reportTable.Rows = new List<PrintTable.Row>();
                // Each Row below lists its cells in this same column order: description, expiry,
                // batch, containers, dose units.
                reportTable.Columns.AddRange(new List<PrintTable.Column> { colDescription, colExpiryDate, colBatchNumber, colContainers, colDoses });

                //add products for expired.
                foreach (reportItem item in ril)
                {
                    reportTable.Rows.Add(new PrintTable.Row
                    {
                        Cells = new List<string> 
                { item.ProductDescription, item.ExpiryDate, item.BatchNumber, item.Containers.ToString(), item.DoseUnits.ToString() }
                    });
                }

                //make a different table that will show short dated stock.
                PrintTable.Table reportTableSd = new PrintTable.Table(); //table for short dated
                reportTableSd.Columns = new List<PrintTable.Column>();
                reportTableSd.Rows = new List<PrintTable.Row>();
                reportTableSd.Columns.AddRange(new List<PrintTable.Column> { colDescription, colExpiryDate, colBatchNumber, colContainers, colDoses });
                //add products for short dated.
                foreach (reportItem item in rils)
                {
                    reportTableSd.Rows.Add(new PrintTable.Row
                    {
                        Cells = new List<string> 
                { item.ProductDescription, item.ExpiryDate, item.BatchNumber, item.Containers.ToString(), item.DoseUnits.ToString() }
                    });
                }

                // Layout: title with today's short date in the current culture's format, blank
                // lines, the expired table and its row count, then the short dated table and its
                // count.
                stringToPrint = "Emergency Cupboard Expiry Report - " + DateTime.Today.ToShortDateString() + "\n";
                stringToPrint += "\n\n";
                stringToPrint += reportTable.DrawTable("Expired Stock", true);
                stringToPrint += "Total Items: " + reportTable.Rows.Count;
                stringToPrint += "\n\n";
                stringToPrint += reportTableSd.DrawTable("Short Dated Stock", true);
                stringToPrint += "Total Items: " + reportTableSd.Rows.Count;
                stringToPrint += "\n\n";

                // The print job is set up and started only when the dialog call returns true.
                // Otherwise stringToPrint keeps the built text until the next report replaces it.
                System.Drawing.Printing.PrintDocument pd = Z.pr_document_new();
                if (Z.pr_print_dialog_show(pd))
                {
                    Z.pr_set_title(pd, "EC Expiry Report");
                    Z.pr_document_add(pd, PrintEvent);
                    Z.pr_document_print(pd);
                }
            } // if whole table is empty ends.
            else
            {
                Z.show_message("There are currently no expired or short date stock in the database.");
            }
        }

        /// <summary>
        /// Called once per page. It measures how many characters of the remaining text fit inside
        /// the margins in the fixed-width font, draws the text, then drops those characters. It
        /// asks for another page while any text remains. For example, with 3000 characters left and
        /// 2000 fitting, the next call starts with the last 1000.
        /// </summary>
        private void PrintEvent(object sender, System.Drawing.Printing.PrintPageEventArgs ev)
        {
            int chars = 0;
            int lines = 0;

            // The font is created and disposed within each page call.
            System.Drawing.Font font = new System.Drawing.Font("Lucida Console", 8);
            ev.Graphics.MeasureString(stringToPrint, font, ev.MarginBounds.Size, System.Drawing.StringFormat.GenericTypographic, out chars, out lines);
            ev.Graphics.DrawString(stringToPrint, font, System.Drawing.Brushes.Black, ev.MarginBounds, System.Drawing.StringFormat.GenericTypographic);
            font.Dispose();

            // chars is the count that MeasureString fit, so Substring keeps exactly the overflow.
            // After the last page this leaves stringToPrint empty and HasMorePages false.
            stringToPrint = stringToPrint.Substring(chars);
            ev.HasMorePages = stringToPrint.Length > 0;

        }
    }


    /// <summary>
    /// Row shape for the list view. Text fields hold the database values as strings, Containers and
    /// DoseUnits hold numbers, and ReadDataBase sets the two flags when it loads the row.
    /// </summary>
    public class StockItemListCtrl
    {
        private string _Id;
        public string Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        private string _ProductItemId;
        public string ProductItemId
        {
            get { return _ProductItemId; }
            set { _ProductItemId = value; }
        }

        private string _ProductDescription;
        public string ProductDescription
        {
            get { return _ProductDescription; }
            set { _ProductDescription = value; }
        }

        private string _ExpiryDate;
        public string ExpiryDate
        {
            get { return _ExpiryDate; }
            set { _ExpiryDate = value; }
        }

        private int _Containers;
        public int Containers
        {
            get { return _Containers; }
            set { _Containers = value; }
        }

        private int _DoseUnits;
        public int DoseUnits
        {
            get { return _DoseUnits; }
            set { _DoseUnits = value; }
        }

        private string _Category;
        public string Category
        {
            get { return _Category; }
            set { _Category = value; }
        }

        private string _BatchNumber;
        public string BatchNumber
        {
            get { return _BatchNumber; }
            set { _BatchNumber = value; }
        }

        private string _DateAdded;
        public string DateAdded
        {
            get { return _DateAdded; }
            set { _DateAdded = value; }
        }

        private string _PackSize;
        public string PackSize
        {
            get { return _PackSize; }
            set { _PackSize = value; }
        }

        private bool _isExpired;
        public bool IsExpired
        {
            get { return _isExpired; }
            set { _isExpired = value; }
        }

        private bool _isShortDated;
        public bool IsShortDated
        {
            get { return _isShortDated; }
            set { _isShortDated = value; }
        }
    }

    /// <summary>
    /// Result of the edit and remove dialogs; the callers reload the list only when hasChanged is
    /// true.
    /// </summary>
    public class StockItemReturn
    {
        private bool _hasChanged;
        public bool hasChanged
        {
            get { return _hasChanged; }
            set { _hasChanged = value; }
        }

        private StockItemListCtrl _stockItemListCtrl;
        public StockItemListCtrl stockItemListCtrl
        {
            get { return _stockItemListCtrl; }
            set { _stockItemListCtrl = value; }
        }
    }
}
