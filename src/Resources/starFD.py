# Builds starFD.bytes, the bundled item database that GameDatas.dbFile copies to starFD.db.
import os, sqlite3

TABLES = [("AccTable", "ACCS", "accessory"), ("BagTable", "BAGS", "bag"), ("BeachTable", "BECH", "swim"),
          ("DressTable", "DRES", "dress"), ("EyesTable", "EYES", "eyes"), ("HairTable", "HAIR", "hair"),
          ("JewelleryTable", "JWLS", "jewelry"), ("LipsTable", "LIPS", "lips"), ("PantTable", "PANT", "bottoms"),
          ("PropTable", "PROP", "prop"), ("ShoeTable", "SHOE", "shoes"), ("TopTable", "TOPS", "top")]
# n, lockState, score, category; items above 2 come with the asset pack
ITEMS = [(1, "unlocked", 0, "Casual"), (2, "locked", 100, "Formal")]
PACK_ITEMS = {"DressTable": [(3, "locked", 150, "Casual")], "TopTable": [(3, "locked", 150, "Casual")]}

path = os.path.join(os.path.dirname(os.path.abspath(__file__)), "starFD.bytes")
if os.path.exists(path):
    os.remove(path)
db = sqlite3.connect(path)
db.execute("PRAGMA page_size = 512")
for table, code, key in TABLES:
    db.execute("CREATE TABLE " + table + " (label TEXT PRIMARY KEY NOT NULL, lockState TEXT, score INTEGER,"
               " colorOptions INTEGER, frameNum INTEGER, itemType TEXT, category TEXT, scoreMap TEXT)")
    rows = [("%s_%d" % (code, n), lock, score, 1, 1, key, cat, "%s_%d" % (key, n))
            for n, lock, score, cat in ITEMS + PACK_ITEMS.get(table, [])]
    db.executemany("INSERT INTO " + table + " VALUES (?, ?, ?, ?, ?, ?, ?, ?)", rows)
db.commit()
db.execute("VACUUM")
db.close()
