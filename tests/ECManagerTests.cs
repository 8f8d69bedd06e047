/*
 * Tests drive ProductItem and StockItem through the same New, set, Save, Open and Delete steps the
 * forms use, and check what a fresh open reads back from the database. Each stock change is saved
 * on the batch and then mirrored on its product, so product totals are checked alongside batch
 * counts. PrintTable.Table.DrawTable is checked against its exact text output, with no database.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ECManager.Tests
{
    /// <summary>
    /// Each test works in a fresh folder, where the program makes its database on first use.
    /// </summary>
    public class StockAndProductTests : IDisposable
    {
        /// <summary>
        /// The working directory belongs to the whole process, which is why test parallelization is
        /// turned off: two tests running at once would share one database folder.
        /// </summary>
        private readonly string previous = Environment.CurrentDirectory;

        public StockAndProductTests()
        {
            // xUnit makes a new instance of the class for each test, so every test gets its own
            // folder named from a GUID in "N" form (32 hex digits, no hyphens) and its own empty
            // database.
            string folder = Path.Combine(Path.GetTempPath(), "ecman-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Environment.CurrentDirectory = folder;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = previous;
        }

        /// <summary>
        /// New comes first so the product starts from cleared fields; the tests read the product's
        /// Id only after Save.
        /// </summary>
        private static ProductItem SavedProduct(string drugName)
        {
            ProductItem product = new ProductItem();
            product.New();
            product.DrugName = drugName;
            product.Strength = "500MG";
            product.DosageForm = "Tablet";
            product.Save();
            return product;
        }

        // As StockItemAdd: the batch takes the product's description and the quantity, then the
        // product totals rise by the same amounts.
        private static StockItem AddedStock(ProductItem product, string batchNumber, int containers, int doseUnits)
        {
            StockItem stock = new StockItem();
            stock.New();
            stock.ProductDescription = product.DrugName + " " + product.Strength + " " + product.DosageForm;
            stock.ProductItemId = product.Id;
            stock.ExpiryDate = "2027/03/31";
            stock.BatchNumber = batchNumber;
            stock.StockAdd(containers, doseUnits);
            stock.Save();
            product.StockAdd(containers, doseUnits);
            product.Save();
            return stock;
        }

        /// <summary>
        /// New before Open means a missing row leaves the cleared values in place, which is what
        /// the tests rely on to detect a deleted row: an empty DrugName or Id.
        /// </summary>
        private static ProductItem OpenedProduct(string id)
        {
            ProductItem product = new ProductItem();
            product.New();
            product.Open(id);
            return product;
        }

        private static StockItem OpenedStock(string id)
        {
            StockItem stock = new StockItem();
            stock.New();
            stock.Open(id);
            return stock;
        }

        [Fact]
        public void AddProductGivesACounterAndTheFirstThreeLettersOfTheDrugName()
        {
            // The counter is shared by every name with the same first three letters, whatever
            // their case, so the second name in this test gets 2PAR.
            Assert.Equal("1PAR", SavedProduct("Paracetamol").Id);
            Assert.Equal("2PAR", SavedProduct("PARACETAMOL").Id);

            // A name with fewer than three letters takes the letters it has.
            Task<string> shortName = Task.Run(() => SavedProduct("O2").Id);
            // The wait caps the call at ten seconds, so a hang on a short name fails this test
            // instead of stalling the whole run; the expected Id keeps the letter O and drops the
            // digit.
            Assert.True(shortName.Wait(10000));
            Assert.Equal("1O", shortName.Result);
        }

        [Fact]
        public void EditProductReadsBackWhatWasSavedAndUpdatesTheSameRow()
        {
            ProductItem product = SavedProduct("Aspirin");
            product.TradeName = "DISPRIN";
            product.Containers = 4;
            product.HasDoseUnits = false;
            product.Save();

            ProductItem opened = OpenedProduct(product.Id);
            Assert.Equal("1ASP", opened.Id);
            Assert.Equal("Aspirin", opened.DrugName);
            Assert.Equal("DISPRIN", opened.TradeName);
            Assert.Equal(4, opened.Containers);
            Assert.False(opened.HasDoseUnits);
            Assert.Equal(DateTime.Today.ToString("yyyy/MM/dd"), opened.DateAdded);
        }

        [Fact]
        public void DeleteProductRemovesItsRow()
        {
            ProductItem product = SavedProduct("Ibuprofen");
            product.Delete(product.Id);

            Assert.Equal("", OpenedProduct(product.Id).DrugName);
        }

        [Fact]
        public void AddStockGivesABatchIdAndRaisesTheSavedProductTotals()
        {
            ProductItem product = SavedProduct("Paracetamol");
            StockItem stock = AddedStock(product, "BN1", 2, 10);
            AddedStock(product, "BN2", 1, 0);

            Assert.Matches("^P[0-9]{3}$", stock.Id);
            // BN1 adds 2 containers and 10 dose units and BN2 adds 1 and 0, so the product expects
            // totals of 2+1=3 containers and 10+0=10 dose units.
            Assert.Equal(10, OpenedStock(stock.Id).DoseUnits);
            ProductItem opened = OpenedProduct(product.Id);
            Assert.Equal(3, opened.Containers);
            Assert.Equal(10, opened.DoseUnits);
        }

        [Fact]
        public void RemoveStockLowersTheBatchAndDeletesItWhenDepleted()
        {
            ProductItem product = SavedProduct("Adrenaline");
            string id = AddedStock(product, "BN1", 3, 0).Id;

            // Remove By Id finds the batch whatever the case of the Id typed.
            StockItem stock = OpenedStock(id.ToLower());
            // Three containers minus one leaves two, and the reopen below reads that back from the
            // saved row.
            stock.StockSubtract(1, 0);
            stock.Save();
            Assert.Equal(2, OpenedStock(id).Containers);

            // The remaining 2 minus 2 leaves 0, so the batch is deleted, and a later open finds no
            // row and gives an empty Id.
            stock.StockSubtract(2, 0);
            stock.Save();
            stock.Delete(id);
            Assert.Equal("", OpenedStock(id).Id);
        }

        [Fact]
        public void EditStockSetsTheCountsAndMovesTheProductTotalByTheDifference()
        {
            ProductItem product = SavedProduct("Salbutamol");
            StockItem stock = AddedStock(product, "BN1", 5, 0);

            // As StockItemEdit with Containers chosen: old 5, new 8.
            product.StockSubtract(stock.Containers, 0);
            product.StockAdd(8, 0);
            product.Save();
            stock.BatchNumber = "BN2";
            stock.StockAdjust(8, 0);
            stock.Save();

            StockItem opened = OpenedStock(stock.Id);
            Assert.Equal(8, opened.Containers);
            Assert.Equal("BN2", opened.BatchNumber);
            Assert.Equal(8, OpenedProduct(product.Id).Containers);
        }
    }

    public class ExpiryReportTests
    {
        [Fact]
        public void DrawTableCentresTheTitleCutsLongTextAndDrawsEveryRow()
        {
            // Each column takes one character more than its Width, and its text is cut to one less
            // than Width. Width 9 gives "Descript" in 10 characters and Width 5 gives "Expi" in 6,
            // so each rule line is 10+6=16 dashes.
            PrintTable.Table table = new PrintTable.Table();
            table.Columns = new List<PrintTable.Column> {
                new PrintTable.Column { Index = 0, Text = "Description", Width = 9 },
                new PrintTable.Column { Index = 1, Text = "Expiry", Width = 5 }
            };
            table.Rows = new List<PrintTable.Row> {
                new PrintTable.Row { Cells = new List<string> { "Paracetamol", "12345" } },
                new PrintTable.Row { Cells = new List<string> { "Aspirin", "1" } }
            };

            string line = new string('-', 16) + "\n";
            // The expected title line puts six spaces before the five-letter title inside the
            // 16-character width. Short cells such as "1" are padded with spaces up to their
            // column's full width.
            Assert.Equal(
                line + "      Stock\n" +
                line + "Descript  Expi  \n" + line +
                "Paraceta  1234  \n" +
                "Aspirin   1     \n" + line,
                table.DrawTable("Stock", true));
        }
    }
}
