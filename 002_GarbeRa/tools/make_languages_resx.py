#!/usr/bin/env python3
"""Writes src/GarbeRa/UI/Properties/Languages.resx, the neutral resources of GarbeRa.UI.Properties.Languages.

It holds every key that the Languages class reads (its properties), and every literal key that the code
looks up through LanguageService (GetMessage(key, p), GetMessageMutiLanguage(key)) or hands to it as an
error code (Detail = "..."). Each value is its own key: no text is made up. Where the code fills a value
with string.Format arguments (or a parameter list), the value gets the {0}, {1}... that its callers fill
(the fewest that any caller gives, so no caller's format can fail).
Run from anywhere: python3 002_GarbeRa/tools/make_languages_resx.py
"""
import os, re, sys
from xml.sax.saxutils import escape

HERE = os.path.dirname(os.path.abspath(__file__))
UI = os.path.normpath(os.path.join(HERE, '..', 'src'))
SERVICES = os.path.normpath(os.path.join(HERE, '..', '..', '001_GarbeRaServices', 'src'))
PROPS = os.path.join(UI, 'GarbeRa', 'UI', 'Properties')
OUT = os.path.join(PROPS, 'Languages.resx')


def read(p):
    with open(p, encoding='utf-8-sig', errors='replace') as f:
        return f.read()


def cs_files(*roots):
    for root in roots:
        for d, _, fs in os.walk(root):
            for fn in fs:
                if fn.endswith('.cs'):
                    yield os.path.join(d, fn)


def call_args(s, i):
    """s[i] is '(' : returns the list of top-level argument texts and the index after ')'."""
    depth, args, cur, j = 0, [], [], i
    while j < len(s):
        c = s[j]
        if c == '"' or (c in '@$' and j + 1 < len(s) and s[j + 1] in '"$@'):
            k = j
            while s[k] != '"':
                k += 1
            verbatim = '@' in s[j:k]
            k += 1
            while k < len(s):
                if verbatim and s[k] == '"' and k + 1 < len(s) and s[k + 1] == '"':
                    k += 2; continue
                if not verbatim and s[k] == '\\':
                    k += 2; continue
                if s[k] == '"':
                    break
                k += 1
            cur.append(s[j:k + 1]); j = k + 1; continue
        if c == "'":
            k = j + 1
            while s[k] != "'":
                k += 2 if s[k] == '\\' else 1
            cur.append(s[j:k + 1]); j = k + 1; continue
        if c in '([{':
            depth += 1
            if depth == 1:
                j += 1; continue
        elif c in ')]}':
            depth -= 1
            if depth == 0:
                args.append(''.join(cur).strip())
                return [a for a in args if a], j + 1
        elif c == ',' and depth == 1:
            args.append(''.join(cur).strip()); cur = []; j += 1; continue
        cur.append(c); j += 1
    return None, j


# 1) the keys behind the Languages properties
prop_key = {}
for p in sorted(os.listdir(PROPS)):
    if p.startswith('Languages') and p.endswith('.cs'):
        s = read(os.path.join(PROPS, p))
        for m in re.finditer(r'internal static string (\w+)\s*\{(?:(?!internal static).)*?ResourceManager\.GetString\("([^"]*)"', s, re.S):
            prop_key[m.group(1)] = m.group(2)
keys = dict.fromkeys(prop_key.values())

sources = [(p, read(p)) for p in cs_files(UI, SERVICES) if os.sep + 'Properties' + os.sep + 'Languages' not in p]

# 2) literal keys read through LanguageService, and error codes that it looks up
for p, s in sources:
    for m in re.finditer(r'GetMessageMutiLanguage\(\s*"([^"]+)"\s*\)', s):
        keys.setdefault(m.group(1))
    for m in re.finditer(r'GetMessage\(\s*"([^"]+)"\s*,', s):
        keys.setdefault(m.group(1))
    for m in re.finditer(r'\bLanguages\.ResourceManager\.GetString\(\s*"([^"]+)"', s):
        keys.setdefault(m.group(1))
    for m in re.finditer(r'\b(?:Detail|ErrorCode)\s*=\s*\$?"([^"{}]+)"', s):
        keys.setdefault(m.group(1))

# 3) how many arguments each key is filled with
counts = {}


def note(key, n):
    if key in keys:
        counts[key] = min(counts.get(key, n), n)


def key_of(expr):
    m = re.search(r'\bLanguages\.(\w+)\s*$', expr)
    if m and m.group(1) in prop_key:
        return prop_key[m.group(1)]
    m = re.search(r'(?:GetMessageMutiLanguage|GetString)\(\s*"([^"]+)"\s*\)\s*$', expr)
    if m:
        return m.group(1)
    return None


def list_len(expr):
    m = re.match(r'^(?:new\s+List<string>\s*(?:\(\s*\))?\s*|new\s*(?:string|object)?\s*\[\s*\]\s*|)([\[{].*)$', expr, re.S)
    if m:
        items, _ = call_args(m.group(1), 0)
        return len(items) if items is not None else None
    return None


for p, s in sources:
    for m in re.finditer(r'\b[Ss]tring\.Format\s*\(', s):
        args, _ = call_args(s, m.end() - 1)
        if not args:
            continue
        if args and re.search(r'Culture|FormatProvider|InvariantInfo', args[0]):
            args = args[1:]
        if not args:
            continue
        k = key_of(args[0])
        if k:
            rest = args[1:]
            n = len(rest)
            if n == 1:
                ln = list_len(rest[0])
                if ln is not None:
                    n = ln
            note(k, n)
    for m in re.finditer(r'GetMessage\(\s*"([^"]+)"\s*,', s):
        args, _ = call_args(s, m.start() + len('GetMessage'))
        if args and len(args) == 2:
            n = 0 if args[1] == 'null' else list_len(args[1])
            if n is not None:
                note(m.group(1), n)
    for m in re.finditer(r'(?:ShowConfirmMessage|new\s+UIService)\(\s*"([^"]+)"\s*,', s):
        keys.setdefault(m.group(1))
        args, _ = call_args(s, s.index('(', m.start()))
        if args and len(args) == 2:
            n = list_len(args[1])
            if n is not None:
                note(m.group(1), n)
    for m in re.finditer(r'\b(?:Detail|ErrorCode)\s*=\s*\$?"([^"{}]+)"', s):
        tail = s[m.end():m.end() + 400]
        end = tail.find('}')
        em = re.search(r'ErrorParam\s*=\s*', tail[:end + 1] if end >= 0 else tail)
        if em:
            n = list_len(tail[em.end():].lstrip())
            if n is not None:
                note(m.group(1), n)
        else:
            note(m.group(1), 0)


def value(key):
    n = counts.get(key, 0)
    return key + ''.join(' {%d}' % i for i in range(n))


out = ['<?xml version="1.0" encoding="utf-8"?>',
       '<root>',
       '  <resheader name="resmimetype"><value>text/microsoft-resx</value></resheader>',
       '  <resheader name="version"><value>2.0</value></resheader>',
       '  <resheader name="reader"><value>System.Resources.ResXResourceReader, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089</value></resheader>',
       '  <resheader name="writer"><value>System.Resources.ResXResourceWriter, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089</value></resheader>']
for k in sorted(keys):
    out.append('  <data name="%s" xml:space="preserve"><value>%s</value></data>'
               % (escape(k, {'"': '&quot;'}), escape(value(k))))
out.append('</root>')
with open(OUT, 'w', encoding='utf-8', newline='\r\n') as f:
    f.write('\n'.join(out) + '\n')
print('%d keys (%d from the Languages properties), %d with placeholders -> %s'
      % (len(keys), len(set(prop_key.values())), sum(1 for k in keys if counts.get(k)), OUT))
