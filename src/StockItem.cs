using System;
using LibZaeem;

namespace ECManager
{
    /// <summary>
    /// One stock batch of a product. ProductItemId links it back to its ProductItem row.
    /// </summary>
    public class StockItem
    {
		public string Id = "";
		public string ProductItemId = "";  // link to the ProductItem database
		public string ProductDescription = ""; // short description
		public string ExpiryDate = "";  // YYYY/MM/DD (so we can sort by date correctly)
		public string BatchNumber = ""; // Manufacturers batch number
		public string Category = ""; // ProductItem Category
		public string DateAdded = "";
		public int PackSize = 0;	// how many dose units in a container
		public int Containers = 0;  // how many containers
		public int DoseUnits = 0;   // loose dose units

		// Reset all of the fields on the StockItem
		public void New()
		{
			Id = "";
			ProductItemId = "";
			ProductDescription = "";
			ExpiryDate = "";
			BatchNumber = "";
			Category = "";
			DateAdded = DateTime.Today.ToString("yyyy/MM/dd");
			Containers = 0;
			DoseUnits = 0;
			PackSize = 0;
		}

		// Save to the database
		public void Save() {
			// Generate ID only when first saving
			if (Id == "") {
				Id = GenerateId();
			}

			ZOleDB db = new ZOleDB("EmergencyCupboard.accdb");
			db.Open();

			// Rows opened without a DateAdded get today's date when saved.
			if (DateAdded == "") DateAdded = DateTime.Today.ToString("yyyy/MM/dd");

				// Fields and values are matched by position, so both arrays must change together.
				string[] fields = {
					"Id", "ProductItemId", "ProductDescription", "ExpiryDate", "BatchNumber", "Category", "DateAdded", "Containers", "DoseUnits", "PackSize"
				};
				string[] values = {
					Id, ProductItemId, ProductDescription, ExpiryDate, BatchNumber, Category, DateAdded, Containers.ToString(), DoseUnits.ToString(),
					PackSize.ToString()
				};
			System.Data.DataRow row = db.SelectRow("StockItem", "Id", Id);
			if (row == null) {
				db.InsertRow("StockItem", fields, values);
			} else {
				db.UpdateRows("StockItem", fields, values, "Id", Id);
			}
			db.Close();
		}

		// Open from the database
		public void Open(string id) {
			ZOleDB db = new ZOleDB("EmergencyCupboard.accdb");
			db.Open();
			System.Data.DataRow row = db.SelectRow("StockItem", "Id", id);
			db.Close();
			if (row != null) {
				Id = id;
				ProductItemId = row["ProductItemId"].ToString();
				ProductDescription = row["ProductDescription"].ToString();
				ExpiryDate = row["ExpiryDate"].ToString();
				BatchNumber = row["BatchNumber"].ToString();
				Category = row["Category"].ToString();
				DateAdded = row["DateAdded"].ToString();
				Containers = Z.toInt(row["Containers"].ToString());
				DoseUnits = Z.toInt(row["DoseUnits"].ToString());
				PackSize = Z.toInt(row["PackSize"].ToString());
			}
		}

		// Add BOH containers and dose units
		public void StockAdd(int containers, int doseUnits)
		{
			// Applies a change to the batch's current counts. PackSize is not affected.
			Containers += containers;
			DoseUnits += doseUnits;
		}

		// Subtract BOH containers and dose units
		public void StockSubtract(int containers, int doseUnits)
		{
			Containers -= containers;
			DoseUnits -= doseUnits;
		}

		// Adjust BOH containers and dose units
		public void StockAdjust(int containers, int doseUnits)
		{
			Containers = containers;
			DoseUnits = doseUnits;
		}

		// Delete from the database
		public void Delete(string id) {
			ZOleDB db = new ZOleDB("EmergencyCupboard.accdb");
			db.Open();
			System.Data.DataRow row = db.SelectRow("StockItem", "Id", id);
			if (row != null) {
				db.DeleteRow("StockItem", "Id", id);
			}
			db.Close();
		}

		// Generate a new ID
		private string GenerateId() {
			ZOleDB db = new ZOleDB("EmergencyCupboard.accdb");
			db.Open();
				string numeric;
				// The Id is the first letter of the description plus a random three-digit number,
				// for example P042. That allows at most 999 batches per starting letter.
				char chr = LegalCodeName(ProductDescription)[0];
				while (true) {
					// The "000" format pads the number, so 7 becomes 007.
					numeric = Z.string_format(ZMath.random_int(1, 999), "000");
					if (db.SelectRow("StockItem", "Id", chr + numeric) == null) {
						break;
					}
				}
			db.Close();
			return chr + numeric;
		}

		// Strip out illegal file name characters from a string
		private string LegalCodeName(string text) {
			string result = "";

			text = text.ToUpper();

			for (int i = 0; i < text.Length; i++) {
				if (text[i] >= 'A' && text[i] <= 'Z') result = result + text[i];
			}
			return result;
		}

		// Convert a StockItem.cs object to a StockItemListCtrl.cs object
		public StockItemListCtrl ToStockItemListCtrl() {
			StockItemListCtrl sil = new StockItemListCtrl();
			sil.Id = Id;
			sil.ProductItemId = ProductItemId;
			sil.ProductDescription = ProductDescription;
			sil.ExpiryDate = ExpiryDate;
			sil.Containers = Containers;
			sil.DoseUnits = DoseUnits;
			sil.Category = Category;
			sil.BatchNumber = BatchNumber;
			sil.DateAdded = DateAdded;
			return sil;
		}
		
    }
}
