/*
 * Prints two kinds of label for a stock item through System.Drawing.Printing: a medicine label
 * with description, dose units, batch, expiry and serial, and a run of serial-number labels. Each
 * public method stores its arguments in static fields, creates a PrintDocument and returns early
 * when Z.pr_print_dialog_show returns false. Otherwise it attaches a PrintPage handler that reads
 * those fields while pages are drawn. The fields must be set before printing starts, and every
 * later call overwrites them. WrapText breaks the medicine description into lines by measured word
 * width.
 */
using System;
using System.Collections.Generic;
using System.Text;


using System.Drawing;
using System.Drawing.Printing;

using System.Windows.Forms;
using System.Windows.Interop;
using System.Printing;

using System.Windows.Xps.Packaging;
using LibZaeem;

namespace ECManager
{
    public class PrintLabels
    {
        static StockItemListCtrl Item;
        static string DoseUnits;
        /// <summary>
        /// Counts down once per printed page in LabelSerial, so it only means something between
        /// PrintLabelSerial setting it and the last page.
        /// </summary>
        static int SerialLabels;

        public static void PrintLabelMedicine(StockItemListCtrl item, string doseUnits)
        {
            Item = item;
            DoseUnits = doseUnits;

            PrintDocument p = Z.pr_document_new();
            if (Z.pr_print_dialog_show(p) == false) return;

            try
            {
                Z.pr_set_title(p, "Emergency Cupboard Manager");
                p.PrintPage += new PrintPageEventHandler(LabelMedicine);
                Z.pr_document_print(p);
            }
            catch (Exception ex)
            {
                Z.exception_handler(ex);
            }
        }

        public static void PrintLabelSerial(StockItemListCtrl item, int qty)
        {
            Item = item;
            SerialLabels = qty;

            PrintDocument p = Z.pr_document_new();
            if (Z.pr_print_dialog_show(p) == false) return;

            try
            {
                Z.pr_set_title(p, "Emergency Cupboard Manager");
                p.PrintPage += new PrintPageEventHandler(LabelSerial);
                Z.pr_document_print(p);
            }
            catch (Exception ex)
            {
                Z.exception_handler(ex);
            }
        }

        private static void LabelSerial(object sender, PrintPageEventArgs e)
        {
            SolidBrush sb = new SolidBrush(Color.Black);
            Font fp = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold);
            e.Graphics.DrawString(Item.Id, fp, sb, 10, 10);
            sb.Dispose(); fp.Dispose();
            // One label a page; a quantity of 0 or 1 prints one.
            e.HasMorePages = --SerialLabels > 0;
        }

        private static void LabelMedicine(object sender, PrintPageEventArgs e)
        {
            SolidBrush sb = new SolidBrush(Color.Black);
            Font fp = new Font("Courier New", 10, FontStyle.Regular);
            Font fp2 = new Font("Courier New", 10, FontStyle.Bold);

            e.Graphics.DrawString("     EMERGENCY CUPBOARD     ", fp, sb, 10, 8);
            e.Graphics.DrawString("____________________________", fp, sb, 10, 14);

            // Prints today's date at print time in the current culture's short date format, not a
            // date stored on the item.
            e.Graphics.DrawString("DATE: " + DateTime.Today.ToShortDateString(), fp2, sb, 10, 30);

            string name = Item.ProductDescription.ToUpper() + " ("+DoseUnits +")" ;
            // The limit of 100 is compared with WPF-measured word widths in device-independent
            // units, not with a character count.
            List<String> alines = WrapText(name, 100, "Courier New", 10);

            // At most three wrapped lines are drawn: yy takes 0, 16 and 32, giving rows at 46, 62
            // and 78, and the loop breaks after the row at 78, so further lines are dropped
            // instead of running into the batch line at 104.
            int yy = 0;
            foreach( string ss in alines)
            {
                e.Graphics.DrawString(ss, fp2, sb, 10, 46 + yy);
                if (yy == 32) break ;
                yy += 16;
            }

            e.Graphics.DrawString("BN: " + Item.BatchNumber + "  EXP: " + Item.ExpiryDate , fp2, sb, 10, 104);
            e.Graphics.DrawString("Serial: " + Item.Id, fp2, sb, 10, 120);

            e.Graphics.DrawString("____________________________", fp, sb, 10, 122);

            e.Graphics.DrawString("  RIVERBEND COMMUNITY       ", fp, sb, 10, 138);
            e.Graphics.DrawString("   PAEDIATRIC CENTRE        ", fp, sb, 10, 154);
            sb.Dispose(); fp.Dispose(); fp2.Dispose();
        }

        /// <summary>
        /// Splits on single spaces and adds up each word's measured width, leaving spaces out of
        /// the sum. A line is closed only once the running width passes the limit, so the word that
        /// crosses it stays on that line. With a limit of 100 and word widths 40, 40 and 30, the
        /// total reaches 110 on the third word, so all three form one line. Every line keeps a
        /// trailing space, and an empty input yields one line holding a single space.
        /// </summary>
        private static List<String> WrapText(string text, double pixels, string fontFamily, float emSize)
        {
            string[] originalLines = text.Split(new string[] { " " },StringSplitOptions.None);

            List<String> wrappedLines = new List<String>();
            System.Text.StringBuilder actualLine = new System.Text.StringBuilder();
            double actualWidth = 0;

            foreach (var item in originalLines)
            {
                System.Windows.Media.FormattedText fnt = new System.Windows.Media.FormattedText(item, System.Globalization.CultureInfo.CurrentCulture, System.Windows.FlowDirection.LeftToRight,
                    new System.Windows.Media.Typeface(fontFamily), emSize, System.Windows.Media.Brushes.Black);

                actualLine.Append(item + " ");
                actualWidth += fnt.Width;

                if (actualWidth > pixels)
                {
                    wrappedLines.Add(actualLine.ToString());
                    actualLine.Clear();
                    actualWidth = 0;
                }
            }

            if (actualLine.Length > 0)
                wrappedLines.Add(actualLine.ToString());

            return wrappedLines;
        }
    }
}
