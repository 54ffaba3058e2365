/* Stand-in for user32.dll under Mono: only GetForegroundWindow, which ForeWnd (FConfig.cs)
   imports. There is no Windows desktop here, so it answers "no window". */
void *GetForegroundWindow(void)
{
	return 0;
}
