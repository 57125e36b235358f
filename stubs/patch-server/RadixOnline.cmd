@echo off
rem Stand-in for the game client, which is not part of this project.
echo This stands in for the Radix Online game client; the launcher started it from %cd%.
pause
