#!/usr/bin/env python3
"""Writes the resources of the classes that read a ComponentResourceManager (designer code:
resources.ApplyResources / GetObject / GetString) and have no .resx yet.

ComponentResourceManager throws MissingManifestResourceException when the class has no
resources at all, so each such class gets X.resx beside the X.cs that declares it (the SDK names
it <namespace>.<class>.resources). The file holds no entries: the controls keep their designer
defaults, GetString/GetObject give null. Usage: make_component_resx.py [path under src ...]
(default: all of src).
"""
import os, re, sys

HERE = os.path.dirname(os.path.abspath(__file__))
SRC = os.path.normpath(os.path.join(HERE, '..', 'src'))

EMPTY = '''<?xml version="1.0" encoding="utf-8"?>
<root>
  <resheader name="resmimetype"><value>text/microsoft-resx</value></resheader>
  <resheader name="version"><value>2.0</value></resheader>
  <resheader name="reader"><value>System.Resources.ResXResourceReader, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089</value></resheader>
  <resheader name="writer"><value>System.Resources.ResXResourceWriter, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089</value></resheader>
</root>
'''


def read(p):
    with open(p, encoding='utf-8-sig', errors='replace') as f:
        return f.read()


roots = [os.path.join(SRC, a) for a in sys.argv[1:]] or [SRC]
files = []
for root in roots:
    if os.path.isfile(root):
        files.append(root)
        continue
    for d, _, fs in os.walk(root):
        files += [os.path.join(d, f) for f in fs if f.endswith('.cs')]

all_cs = []
for d, _, fs in os.walk(SRC):
    all_cs += [os.path.join(d, f) for f in fs if f.endswith('.cs')]

classes = set()
for p in files:
    for m in re.finditer(r'new\s+(?:System\.ComponentModel\.)?ComponentResourceManager\(\s*typeof\(\s*([\w.]+)\s*\)\s*\)', read(p)):
        classes.add((m.group(1).split('.')[-1], os.path.dirname(p)))

written = 0
for name, folder in sorted(classes):
    # The file that declares the class and carries its name, in the user's folder first.
    candidates = [p for p in all_cs if os.path.basename(p) == name + '.cs' and re.search(r'\bclass\s+' + name + r'\b', read(p))]
    candidates.sort(key=lambda p: os.path.dirname(p) != folder)
    if not candidates:
        print('no %s.cs declaring the class; skipped' % name)
        continue
    resx = candidates[0][:-3] + '.resx'
    if os.path.exists(resx):
        continue
    with open(resx, 'w', encoding='utf-8', newline='\r\n') as f:
        f.write(EMPTY)
    written += 1
    print('wrote', os.path.relpath(resx, SRC))
print(written, 'written')
