-- Product data file read by Menu > Open: sqlite3 products.db < schema.sql
CREATE TABLE products (
	productcode TEXT PRIMARY KEY,
	description TEXT,
	sellprice1 NUMERIC,
	sellprice2 NUMERIC,
	sellprice3 NUMERIC,
	sellprice4 NUMERIC,
	sellprice5 NUMERIC,
	lastpurchaseprice NUMERIC,
	averageprice NUMERIC,
	longdescription TEXT,
	stockbalance NUMERIC,
	productgroup TEXT,
	groupdescription TEXT,
	unit TEXT,
	vendor TEXT,
	vendorname TEXT,
	pictureblob BLOB
);
-- settype 1: setValue is a field, switched on by setFlag '1'; 2: setFlag is its column
-- position; 3: setFlag is its column width.
CREATE TABLE settings (
	settype TEXT,
	setValue TEXT,
	setFlag TEXT
);
CREATE TABLE sysversion (
	versionno NUMERIC
);
