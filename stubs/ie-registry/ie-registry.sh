#!/bin/sh
# Stands in for what an Internet Explorer 8 install leaves in the registry, written to Mono's registry files.
# Mono keeps HKLM and HKCR (every hive but HKCU) under $MONO_REGISTRY_PATH, else /etc/mono/registry
# (writable by root only): one folder per key, names in lower case, values in values.xml.
# Safe to run again: a value already there is left as it is (aIE may have changed the http command).
set -e
reg="${MONO_REGISTRY_PATH:-/etc/mono/registry}"

# set_value HIVE KEY NAME VALUE (VALUE already XML-escaped)
set_value() {
    dir="$reg/$1/$(printf '%s' "$2" | tr 'A-Z\\' 'a-z/')"
    file="$dir/values.xml"
    line="<value name=\"$3\" type=\"string\">$4</value>"
    mkdir -p "$dir"
    if [ ! -f "$file" ]; then
        printf '<values>\n%s\n</values>\n' "$line" > "$file"
    elif ! grep -q "name=\"$3\"" "$file"; then
        # Mono writes name= and type= on two lines; either way the new value goes before </values>.
        sed -i "s#</values>#$(printf '%s' "$line" | sed 's/[#&\\]/\\&/g')\n</values>#" "$file"
    fi
}

set_value LocalMachine 'SOFTWARE\Microsoft\Internet Explorer' Version '8.0.6001.18702'
set_value ClassesRoot 'http\shell\open\command' '' '&quot;C:\Program Files\Internet Explorer\iexplore.exe&quot; -- &quot;%1&quot;'
set_value ClassesRoot 'http\shell\open\ddeexec\Application' '' 'IExplore'
