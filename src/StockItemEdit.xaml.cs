/*
 * Edits the batch number, expiry date and stock amount of one stock item, keeps its product's
 * totals in step, and shows a Code128 barcode of the item's Id that can be saved as an image file.
 * The item constructor loads the ProductItem and StockItem records, fills the labels and chooses
 * whether the amount is edited in containers or dose units. buttonUpdate_Click moves the product
 * totals from the old amount to the new one, saves both records and fills output.
 * StockItemEditDialog returns output once the modal window closes.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using Microsoft.Win32;

using System.Windows.Interop;
using System.Printing;
using System.Windows.Xps.Packaging;

using System.Data.OleDb;


using LibZaeem;

using System.Drawing ;
using System.Drawing.Drawing2D ;
using System.Drawing.Imaging  ;

using System.Drawing.Printing ;

using System.Windows.Forms;

using System.IO;

namespace ECManager
{
    public partial class StockItemEdit : Window
    {
        /// <summary>
        /// Set by the item constructor with hasChanged false; it becomes true only after
        /// buttonUpdate_Click saves, so closing the window any other way reports no change.
        /// </summary>
        public StockItemReturn output; 

        private StockItem si = new StockItem();
        private ProductItem pi = new ProductItem();

        private BarcodeLib.Barcode barcode = new BarcodeLib.Barcode();
        /// <summary>
        /// Image built by the last BarcodeGen run, which is also what the image click saves.
        /// </summary>
        private System.Drawing.Bitmap bitmap;

        public StockItemEdit()
        {
            InitializeComponent();
            labelItem.Content = "";
            labelContainers.Content = "";
            labelDoseUnits.Content = "";
            labelTotalCont.Content = "";
            labelTotalDUS.Content = "";

            // With a freshly created product record, the radio buttons follow its HasDoseUnits
            // value; the labels are blanked and output is not set by this constructor.
            if (pi.HasDoseUnits == false)
            {
                radioButtonDoseUnits.IsEnabled = false;
                radioButtonContainers.IsChecked = true;
            }
            else
            {
                radioButtonDoseUnits.IsEnabled = true;
                radioButtonDoseUnits.IsChecked = true;
            }
        }

        public StockItemEdit(StockItemListCtrl item)
        {
            InitializeComponent();

            radioButtonDoseUnits.IsChecked = true;
            pi.Open(item.ProductItemId);
            si.Open(item.Id);

            labelItem.Content = item.ProductDescription;
            labelTotalCont.Content = pi.Containers.ToString();
            labelTotalDUS.Content = pi.DoseUnits.ToString();

            labelContainers.Content = item.Containers;
            labelDoseUnits.Content = item.DoseUnits;
            textBoxBN.Text = item.BatchNumber;

            if (pi.HasDoseUnits == false)
            {
                radioButtonDoseUnits.IsEnabled = false;
                radioButtonContainers.IsChecked = true;
            }
            else
            {
                radioButtonDoseUnits.IsEnabled = true;
                radioButtonDoseUnits.IsChecked = true;
            }

            // Picks the unit from the product's totals: dose units when it has any, otherwise
            // containers when it has any. The textbox starts with the stock item's own count in
            // that unit. With both totals at 0 the choice made above stands and the textbox is
            // left as it was.
            if (pi.DoseUnits > 0)
            {
                radioButtonDoseUnits.IsChecked = true;
                textBoxNewStock.Text = si.DoseUnits.ToString();
            }
            else if (pi.Containers > 0)
            {
                radioButtonContainers.IsChecked = true;
                textBoxNewStock.Text = si.Containers.ToString();
            }

            // Parsed with the same yyyy/MM/dd pattern that buttonUpdate_Click writes back.
            datePickerExpiry.SelectedDate = Z.calendar_date_format(item.ExpiryDate, "yyyy/MM/dd");

            output = new StockItemReturn();
            output.hasChanged = false;
            
            if(!string.IsNullOrEmpty(item.Id)) BarcodeGen();
        }

        /// <summary>
        /// Nothing is saved unless the product has a name, a batch number is entered and an expiry
        /// date is picked.
        /// </summary>
        private void buttonUpdate_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(pi.DrugName) || string.IsNullOrEmpty(textBoxBN.Text) || datePickerExpiry.SelectedDate == null) return;

            int containers = 0;
            int doseUnits = 0;

            // Remove the old amount from the product totals and add the new amount

            if ((bool)radioButtonContainers.IsChecked)
            {
                containers = Z.toInt(textBoxNewStock.Text);
                doseUnits = 0;

                // The old count comes from the stock record loaded in the constructor, not from
                // the label text.
                pi.StockSubtract(si.Containers,0);
            }
            else if ((bool)radioButtonDoseUnits.IsChecked)
            {
                containers = 0;
                doseUnits = Z.toInt(textBoxNewStock.Text);

                // Example in dose units: the batch held 30 and 20 is entered, so the product loses
                // 30 and gains 20, a net change of minus 10, and the batch then records 20.
                pi.StockSubtract(0, si.DoseUnits);
            }

            pi.StockAdd(containers, doseUnits);
            pi.Save();

            // Update Stock item with new amounts
            si.ExpiryDate = datePickerExpiry.SelectedDate.Value.ToString("yyyy/MM/dd");
            si.BatchNumber = textBoxBN.Text;
            // The unit that was not chosen keeps the batch's count, as it keeps the product's.
            si.StockAdjust ((bool)radioButtonContainers.IsChecked ? containers : si.Containers, (bool)radioButtonDoseUnits.IsChecked ? doseUnits : si.DoseUnits);
            si.Save();

            // output information
            output.hasChanged = true;
            output.stockItemListCtrl = si.ToStockItemListCtrl(); 

            Close();
        }

        private void buttonPrintLabel_Click(object sender, RoutedEventArgs e)
        {
            // The answer is not checked as a number; PrintLabelMedicine prints it as text in
            // brackets after the description.
            string du = Z.get_string("How many dose units to print?", "Dose Units","");
            // Prints from the stock record as last loaded or saved, not from unsaved edits in the
            // form.
            PrintLabels.PrintLabelMedicine(si.ToStockItemListCtrl(), du);
        }

        private void buttonPrintSerial_Click(object sender, RoutedEventArgs e)
        {
            PrintLabels.PrintLabelSerial(si.ToStockItemListCtrl(),0);
        }

        private void BarcodeGen()
        {
            barcode.BackColor = System.Drawing.Color.White;
            barcode.ForeColor = System.Drawing.Color.Black;
            barcode.IncludeLabel = true;
            barcode.Width = 300;
            barcode.Height = 70;

            BarcodeLib.TYPE type = BarcodeLib.TYPE.CODE128;

            // Once BarcodeGen runs, bitmap holds at least this 1x1 background-coloured
            // placeholder, which is replaced below when the stock item has an Id.
            bitmap = new System.Drawing.Bitmap(1, 1);
            bitmap.SetPixel(0, 0, barcode.BackColor);

            if (!string.IsNullOrEmpty(si.Id))
            {
                try
                {
                    // Encodes the trimmed Id. Any exception from encoding or drawing goes to
                    // Z.exception_handler, and the image shown is whatever bitmap holds at that
                    // point.
                    System.Drawing.Bitmap bmp1 = ((System.Drawing.Bitmap)barcode.Encode(type, si.Id.Trim()));

                    // Adds 20 pixels of height under the barcode for the product description,
                    // which is centred by drawing at half the width with centre alignment. The
                    // bitmap is cleared to white first so that strip has a background.
                    bitmap = new System.Drawing.Bitmap(bmp1.Width, bmp1.Height + 20);

                    using (System.Drawing.Graphics gp = System.Drawing.Graphics.FromImage(bitmap))
                    {
                        gp.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                        gp.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                        gp.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                        gp.Clear(System.Drawing.Color.White);
                        gp.DrawImage(bmp1, 0, 0, bmp1.Width, bmp1.Height);
                        System.Drawing.StringFormat format = new System.Drawing.StringFormat();
                        System.Drawing.Font font = new System.Drawing.Font("Arial", 12);
                        format.Alignment = System.Drawing.StringAlignment.Center;
                        gp.DrawString(si.ProductDescription, font, System.Drawing.Brushes.Black, bmp1.Width / 2, bmp1.Height, format);
                        gp.Flush();
                        font.Dispose();
                        format.Dispose();
                    }
                    bmp1.Dispose();
                }
                catch (Exception ex)
                {
                    Z.exception_handler(ex);
                }

                BitmapImage bitmapImage = new BitmapImage();

                // The bitmap reaches WPF through an in-memory BMP; OnLoad makes the image decode
                // during EndInit, so it no longer needs the stream once the using block disposes
                // it.
                using(System.IO.MemoryStream memory = new System.IO.MemoryStream ())
                {
                    bitmap.Save(memory, System.Drawing.Imaging.ImageFormat.Bmp);
                    memory.Seek(0, System.IO.SeekOrigin.Begin);

                    bitmapImage.BeginInit();
                    bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                    bitmapImage.StreamSource = memory;
                    bitmapImage.EndInit();
                }

                // Freezing lets the image be used from any thread, and the Dispatcher call assigns
                // it on the thread that owns imageBarcode.
                bitmapImage.Freeze();

                imageBarcode.Dispatcher.Invoke(new Action(delegate()
                {
                    imageBarcode.Source = bitmapImage;
                }));
            }
        }

        private void imageBarcode_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Forms.SaveFileDialog sf = new System.Windows.Forms.SaveFileDialog();
            sf .Filter = "BMP (*.bmp)|*.bmp|GIF (*.gif)|*.gif|JPG (*.jpg)|*.jpg|PNG (*.png)|*.png|TIFF (*.tif)|*.tif";
            sf.AddExtension = true;
            //set a default file name
            sf.FileName = si.Id;
            
            //if the user clicks OK
            if (sf.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
		    	//now lets see which filter they chose
                System.Drawing.Imaging.ImageFormat format = System.Drawing.Imaging.ImageFormat.Bmp;
                // FilterIndex is 1-based and follows the order of the Filter string; any other
                // index keeps BMP. AddExtension appends the chosen filter's extension when the
                // typed name has none.
                switch (sf.FilterIndex)
                {
                    case 1:format = System.Drawing.Imaging.ImageFormat.Bmp;break;
                    case 2:format = System.Drawing.Imaging.ImageFormat.Gif;break;                   
                    case 3:format = System.Drawing.Imaging.ImageFormat.Jpeg;break;
                    case 4:format = System.Drawing.Imaging.ImageFormat.Png; break;
                    case 5:format = System.Drawing.Imaging.ImageFormat.Tiff; break;
                }
                bitmap.Save(sf.FileName, format);
            }
        }
    }

    public class StockItemEditDialog
    {
        /// <summary>
        /// Blocks until the window closes and returns its output, whose hasChanged is false unless
        /// Update saved the item.
        /// </summary>
        public static StockItemReturn ShowDialog( StockItemListCtrl item )
        {
            StockItemEdit dialog = new StockItemEdit(item);
            dialog.ShowDialog();
            return dialog.output;
        }
    }
}
