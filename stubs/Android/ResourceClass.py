#!/usr/bin/env python3
"""Stand-in for Xamarin.Android's resource designer: turns the R.java that aapt writes into
the C# `Resource` class.  Usage: ResourceClass.py R.java NAMESPACE OUT.cs"""
import re, sys

NAMES = {"anim": "Animation", "attr": "Attribute", "dimen": "Dimension", "id": "Id", "xml": "Xml"}

java, namespace, out = sys.argv[1:4]
source = open(java, encoding="utf-8").read()
source = re.sub(r"/\*.*?\*/", "", source, flags=re.S)
lines = ["// Generated from aapt's R.java at build time; do not edit.",
         "namespace " + namespace, "{", "    public partial class Resource", "    {"]
for kind, body in re.findall(r"public static final class (\w+) \{(.*?)\n    \}", source, flags=re.S):
    lines.append("        public partial class " + NAMES.get(kind, kind[:1].upper() + kind[1:]))
    lines.append("        {")
    for name, value in re.findall(r"int (\w+)\s*=\s*(0x[0-9a-fA-F]+|\d+);", body):
        lines.append("            public const int %s = %s;" % (name, value))
    for name, values in re.findall(r"int\[\] (\w+)\s*=\s*\{(.*?)\};", body, flags=re.S):
        lines.append("            public static int[] %s = new int[] { %s };" % (name, ", ".join(v.strip() for v in values.split(",") if v.strip())))
    lines.append("        }")
lines += ["    }", "}", ""]
open(out, "w", encoding="utf-8").write("\n".join(lines))
