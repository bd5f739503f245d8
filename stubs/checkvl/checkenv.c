/* Stand-in for the settings version-check libraries of the install folder's CheckVL\ that
   FMSettingEnv puts into an exported settings cab for the importing side:
   FMACheckSOP.dll (operation panel), FMACheckSAPEnv.dll (ScandAll PRO), FMACheckAgentEnv.dll
   (the agent). The export only copies them; nothing here loads them, so they export nothing. */
