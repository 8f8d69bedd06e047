CREATE TABLE ProductItem (
    Id TEXT COLLATE NOCASE PRIMARY KEY,
    DrugName TEXT COLLATE NOCASE,
    TradeName TEXT COLLATE NOCASE,
    Strength TEXT COLLATE NOCASE,
    DosageForm TEXT COLLATE NOCASE,
    Category TEXT COLLATE NOCASE,
    Schedule TEXT COLLATE NOCASE,
    Units TEXT COLLATE NOCASE,
    PackSize TEXT COLLATE NOCASE,
    DoseUnits INTEGER,
    Containers INTEGER,
    MinContainers INTEGER,
    MinDoseUnits INTEGER,
    Flags TEXT COLLATE NOCASE,
    DateAdded TEXT,
    HasDoseUnits TEXT COLLATE NOCASE,
    BinLocation TEXT COLLATE NOCASE
);

CREATE TABLE StockItem (
    Id TEXT COLLATE NOCASE PRIMARY KEY,
    ProductItemId TEXT COLLATE NOCASE,
    ProductDescription TEXT COLLATE NOCASE,
    ExpiryDate TEXT,
    BatchNumber TEXT COLLATE NOCASE,
    Category TEXT COLLATE NOCASE,
    DateAdded TEXT,
    Containers INTEGER,
    DoseUnits INTEGER,
    PackSize INTEGER
);
