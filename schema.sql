CREATE TABLE IF NOT EXISTS Conceptos (
   ConId smallint NOT NULL PRIMARY KEY,
   ConDesc char(40)
);
