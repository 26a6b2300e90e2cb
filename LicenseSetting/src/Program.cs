/*
 * Entry point: loads the config, picks a mode from the first command-line argument ("/r" register,
 * "/u" unregister, anything else none) and hands both to the form. Unregister runs without showing
 * the form and returns its exit code. A failed config load exits with 0 and no UI.
 */
using System;
using System.Windows.Forms;

internal static class Program
{
	public enum ModeTypes { None, Regist, Unregist };
	private const string RegistModeCommand = "/r";
	private const string UnregistModeCommand = "/u";

	[ STAThread ]
	private static int Main()
	{
		int retExitCode = 0;
		Application.EnableVisualStyles();
		Application.SetCompatibleTextRenderingDefault( false );

		ConfigEntry config = new ConfigEntry();
		if ( config.Load() )
		{
			ModeTypes modeType = ModeTypes.None;
			string[] args = Environment.GetCommandLineArgs();
			if ( args.Length <= 1 )
			{
				modeType = ModeTypes.None;
			}
			else if ( args.Length > 1 )
			{
				if ( args[ 1 ] == RegistModeCommand )
				{
					modeType = ModeTypes.Regist;
				}
				else if ( args[ 1 ] == UnregistModeCommand )
				{
					modeType = ModeTypes.Unregist;
				}
			}

			MainForm mainForm = new MainForm( config, modeType );
			if ( modeType == ModeTypes.Unregist )
			{
				mainForm.TryServerUnregist();
				retExitCode = mainForm.ReturnExitCode;
			}
			else
			{
				Application.Run( mainForm );
			}
			mainForm.Dispose();
			mainForm = null;
		}

		return retExitCode;
	}
}
