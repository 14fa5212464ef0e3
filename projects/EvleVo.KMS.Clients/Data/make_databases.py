#!/usr/bin/env python3
"""Makes the install copies Database.nfdb and SystemData.nfdb from Database.sql and SystemData.sql.

Usage: make_databases.py <folder with the .sql files> <output folder>
"""
import os
import sqlite3
import sys


def main(source, target):
    os.makedirs(target, exist_ok=True)
    for name in ("Database", "SystemData"):
        path = os.path.join(target, name + ".nfdb")
        if os.path.exists(path):
            os.remove(path)
        with open(os.path.join(source, name + ".sql"), encoding="utf-8") as f:
            script = f.read()
        connection = sqlite3.connect(path)
        connection.executescript(script)
        connection.commit()
        connection.close()


if __name__ == "__main__":
    main(sys.argv[1], sys.argv[2])
