# Shared by the stand-ins of the Windows programs that only open a window: records the program's
# name and its arguments as one line of opened.log in the stand-ins' state folder (env STUBS_STATE).
state="${STUBS_STATE:-${TMPDIR:-/tmp}/lorrilia-stubs}"
mkdir -p "$state"
printf "%s %s\n" "$(basename "$0")" "$*" >> "$state/opened.log"
