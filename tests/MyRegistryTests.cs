/*
 * Tests MyRegistry against the local machine registry hive. xUnit builds a new instance for each
 * test, so the constructor clears the three home key trees before every test. A helper runs a call
 * while a timer closes any open form and reports whether one appeared. Tests that expect a message
 * box can use it to check for the box without waiting on it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace UtilLibrary.Tests
{
	// One class: the tests share one registry, so they run one after another.
	public class MyRegistryTests
	{
		/// <summary>
		/// Suffix the tests expect when the flag is true: for user ann, D:\Tools is read back as
		/// D:\Tools\ann.
		/// </summary>
		private static string m_strUser = "\\" + Environment.UserName;

		public MyRegistryTests()
		{
			// False makes a missing tree a no-op rather than an exception.
			Registry.LocalMachine.DeleteSubKeyTree(MyRegistry.HomePath_IPC, false);
			Registry.LocalMachine.DeleteSubKeyTree(MyRegistry.HomePath_IR, false);
			Registry.LocalMachine.DeleteSubKeyTree(MyRegistry.HomePath_IEDITOR, false);
		}

		// Runs the call with a timer that closes any message box it opens.
		private static string S_CallClosingBox(Func<string> call, out bool bShown)
		{
			bool bSeen = false;
			// This is the Windows Forms timer, which ticks through the message loop. A modal box
			// keeps that loop running on this thread, so the tick can close the box while call()
			// is blocked.
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += (sender, e) =>
			{
				// The forms are copied first because closing one changes OpenForms.
				foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
				{
					bSeen = true;
					form.Close();
				}
			};
			timer.Start();
			string strValue = call();
			timer.Stop();
			bShown = bSeen;
			return strValue;
		}

		[Fact]
		public void StoredValueIsReadBackWithUserNameOnRequest()
		{
			MyRegistry.S_SetRegistry(MyRegistry.HomePath_IPC, MyRegistry.HomeKey, @"D:\Tools");

			Assert.Equal(@"D:\Tools", MyRegistry.S_GetRegistry(MyRegistry.HomePath_IPC, MyRegistry.HomeKey, false));
			Assert.Equal(@"D:\Tools" + m_strUser, MyRegistry.S_GetRegistry(MyRegistry.HomePath_IPC, MyRegistry.HomeKey, true));
		}

		[Fact]
		public void MissingValueShowsBoxAndReturnsEmpty()
		{
			bool bShown;
			string strValue = S_CallClosingBox(() => MyRegistry.S_GetRegistry(MyRegistry.HomePath_IPC, MyRegistry.HomeKey, true), out bShown);

			Assert.True(bShown);
			Assert.Equal("", strValue);
		}

		[Fact]
		public void WorkFolderIsReadOrMadeFromHomeOnFirstUse()
		{
			bool bShown;
			MyRegistry.S_SetRegistry(MyRegistry.WorkPath_IPC, MyRegistry.WorkKey, @"E:\Work");
			Assert.Equal(@"E:\Work" + m_strUser, MyRegistry.S_GetWorkPathRegistry(MyRegistry.WorkPath_IPC, MyRegistry.WorkKey, true));

			// With only the home set, the work folder becomes home plus \SYSTEM, and that value is
			// stored without the user suffix.
			MyRegistry.S_SetRegistry(MyRegistry.HomePath_IEDITOR, MyRegistry.HomeKey, @"D:\Tools");
			Assert.Equal(@"D:\Tools\SYSTEM" + m_strUser, MyRegistry.S_GetWorkPathRegistry(MyRegistry.WorkPath_IEDITOR, MyRegistry.WorkKey, true));
			Assert.Equal(@"D:\Tools\SYSTEM", MyRegistry.S_GetRegistry(MyRegistry.WorkPath_IEDITOR, MyRegistry.WorkKey, false));

			MyRegistry.S_SetRegistry(MyRegistry.HomePath_IR, MyRegistry.HomeKey, @"D:\Tools");
			Assert.Equal(@"D:\Tools\Users", MyRegistry.S_GetWorkPathRegistry(MyRegistry.WorkPath_IR, MyRegistry.WorkKey, false));
			Assert.Equal(@"D:\Tools\Users", MyRegistry.S_GetRegistry(MyRegistry.WorkPath_IR, MyRegistry.WorkKey, false));

			Registry.LocalMachine.DeleteSubKeyTree(MyRegistry.HomePath_IR, false);
			// The IR home tree is gone, so the lookup shows a box and stores \Users on an empty
			// home.
			S_CallClosingBox(() => MyRegistry.S_GetWorkPathRegistry(MyRegistry.WorkPath_IR, MyRegistry.WorkKey, false), out bShown);
			Assert.True(bShown);
			Assert.Equal(@"\Users", MyRegistry.S_GetRegistry(MyRegistry.WorkPath_IR, MyRegistry.WorkKey, false));
		}
	}
}
