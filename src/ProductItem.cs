/*
 * Holds one product's catalogue details and its stock totals, and stores them as a row of the
 * ProductItem table in EmergencyCupboard.accdb, keyed by Id. New clears the fields and stamps
 * today's date. Save gives a blank Id a fresh one, then inserts or updates the row. Open and
 * Delete look a row up by id. The stock methods change only the counts in memory, so Save must
 * follow for the change to last.
 */
using System;
using LibZaeem;

namespace ECManager
{
    public class ProductItem
    {
        public string Id = "";
        public string DrugName = "";
        public string TradeName = "";
        public string Strength = "";
        public string DosageForm = "";
        public string Category = "";
        public string Schedule = "";
        public string PackSize = "";
        public string Units = "";
        public int DoseUnits = 0;
        public int Containers = 0;
        public int MinDoseUnits = 0;
        public int MinContainers = 0;
        public string BinLocation = "";

		public bool HasDoseUnits = true; // Tablets, capsules etc
		public string Flags = "";

        public string DateAdded = "";



		// Reset all public data
		public void New()
		{
			Id = "";
			DrugName = "";
			TradeName = "";
			Strength = "";
			DosageForm = "";
			BinLocation = "";
			Category = "";
			Schedule = "";
			Units = "";
			PackSize = "";
			DoseUnits = 0;
			Containers = 0;
			MinContainers = 0;
			MinDoseUnits = 0;
			Flags = "";
			HasDoseUnits = true;
			// Only New sets the date. A fresh object that skips New keeps an empty DateAdded, and
			// Save writes it as it is.
			DateAdded = DateTime.Today.ToString("yyyy/MM/dd");
		}

		// Save to the database
		public void Save() {
			if (Id == "") {
				Id = GenerateId();
			}

			ZOleDB db = new ZOleDB("EmergencyCupboard.accdb");
			db.Open();
				// Numbers and HasDoseUnits are written as text. Open reads them back through
				// Z.toInt and Z.toBool.
				string[] fields = {
					"Id", "DrugName", "TradeName", "Strength", "DosageForm", "Category", "Schedule",
					"Units", "PackSize", "DoseUnits", "Containers", "MinContainers", "MinDoseUnits",
					"Flags", "DateAdded", "HasDoseUnits", "BinLocation"
				};
				string[] values = {
					Id, DrugName, TradeName, Strength, DosageForm, Category, Schedule,
					Units, PackSize, DoseUnits.ToString(), Containers.ToString(), MinContainers.ToString(),
					MinDoseUnits.ToString(), Flags, DateAdded, HasDoseUnits.ToString(), BinLocation

				};
				// Looking up the Id first lets one Save serve both new and existing products.
				System.Data.DataRow row = db.SelectRow("ProductItem", "Id", Id);
				if (row == null) {
					db.InsertRow("ProductItem", fields, values);
				} else {
					db.UpdateRows("ProductItem", fields, values, "Id", Id);
				}
			db.Close();
		}

		// Open from the database
		public void Open(string id) {
			ZOleDB db = new ZOleDB("EmergencyCupboard.accdb");
			db.Open();
			System.Data.DataRow row = db.SelectRow("ProductItem", "Id", id);
			db.Close();
			// When no row matches, every field, Id included, keeps its previous value.
			if (row != null) {
				Id = id;
				DrugName = row["DrugName"].ToString();
				TradeName = row["TradeName"].ToString();
				Strength = row["Strength"].ToString();
				DosageForm = row["DosageForm"].ToString();
				Category = row["Category"].ToString();
				Schedule = row["Schedule"].ToString();
				Units = row["Units"].ToString();
				PackSize = row["PackSize"].ToString();
				DoseUnits = Z.toInt(row["DoseUnits"].ToString());
				Containers = Z.toInt(row["Containers"].ToString());
				MinContainers = Z.toInt(row["MinContainers"].ToString());
				MinDoseUnits = Z.toInt(row["MinDoseUnits"].ToString());
				Flags = row["Flags"].ToString();
				DateAdded = row["DateAdded"].ToString();
				HasDoseUnits = Z.toBool(row["HasDoseUnits"].ToString());
				BinLocation = row["BinLocation"].ToString();
			}
		}

		// Delete from the database
		public void Delete(string id) {
			// This acts on the id that is passed in, not on this object's Id, and leaves the
			// fields in memory unchanged.
			ZOleDB db = new ZOleDB("EmergencyCupboard.accdb");
			db.Open();
				System.Data.DataRow row = db.SelectRow("ProductItem", "Id", id);
				if (row != null) {
					db.DeleteRow("ProductItem", "Id", id);
				}
			db.Close();
		}

		// Add stock
		public void StockAdd(int containers, int doseUnits)
		{
			Containers += containers;
			DoseUnits += doseUnits;
		}

		// Subtract stock
		public void StockSubtract(int containers, int doseUnits)
		{
			Containers -= containers;
			DoseUnits -= doseUnits;
		}

		// Adjust stock
		public void StockAdjust(int containers, int doseUnits)
		{
			// This sets the totals instead of adding to them. For example, StockAdjust(3, 10)
			// leaves Containers 3 and DoseUnits 10, whatever they were before.
			Containers = containers;
			DoseUnits = doseUnits;
		}

		// Generate a new ID
		private string GenerateId() {
			// Each try of a candidate Id is checked with its own query, on one connection held
			// open until a free Id is found.
			ZOleDB db = new ZOleDB("EmergencyCupboard.accdb");
			db.Open();
				int i = 1;
				string id = "";
				// A DrugName with no letters gives an empty code, so the Ids become "1", "2" and
				// so on.
				string code = LegalCodeName(DrugName);
				while (true) {
					// The Id is a counter followed by the first three letters of the name, or all of
					// them when there are fewer. For example, "Paracetamol" gives 1PAR, or 2PAR if
					// 1PAR is taken, and "O2" gives 1O.
					id = i + Z.string_copy(code, 0, Math.Min(code.Length, 3));
					if (db.SelectRow("ProductItem", "Id", id) == null) {
						break;
					}
					i = i + 1;
				}
			db.Close();
			return id;
		}

		// Strip out illegal file name characters from a string
		private string LegalCodeName(string text) {
			// The text is upper-cased and only A to Z are kept, so "Co-codamol 30/500" becomes
			// "COCODAMOL".
			string result = "";

			text = text.ToUpper();

			for (int i = 0; i < text.Length; i++) {
				if (text[i] >= 'A' && text[i] <= 'Z') result = result + text[i];
			}
			return result;
		}
    }
}
