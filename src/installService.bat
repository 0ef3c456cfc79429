#!/bin/sh
# Installs the program's Windows service, LORRILIAWinService, whose executable is the first
# argument, to start automatically, and starts it. (A shell script, so that it runs here too.)
sc.exe create LORRILIAWinService binPath= "$1" start= auto
sc.exe start LORRILIAWinService
