/*
 * Loads plugin assemblies from a "Plugins" subfolder, keeps each plugin's info object under the
 * name it reports, and returns colony clusters by index or by name. The loader switches the
 * process working directory into the plugin folder so that bare file names resolve, and restores
 * the directory in a finally block. Plugins are stored in a fixed-size array whose size is set by
 * the constructor.
 */
using System;
using System.IO;
using System.Runtime.Remoting;
using RAntsPluginInterface;
using RAntsPluginInterface.RAntSystem;

namespace RAntGUI
{
	public class RAntPlugin
	{
		public string mName;
		public IPluginInfo mInterface;

		public RAntPlugin(string nName, IPluginInfo nInterface)
		{
			mName = nName;
			mInterface = nInterface;

		}
	}

	public class RAntPluginHolder
	{
		private int mMaxIndex;

		private RAntPlugin[] mPlugins;

		public int MaxIndex 
		{
			get { return mMaxIndex; }
		}

		public RAntPluginHolder(int Size)
		{
			mMaxIndex = 0;
			mPlugins = new RAntPlugin[Size];
		}

		public void LoadPluginsFromDirectory()
		{
			string CurDir = System.IO.Directory.GetCurrentDirectory();
			LoadPluginsFromDirectory(CurDir);
		}

		public string GetName(int index)
		{
			return mPlugins[index].mName;
		}

		public void LoadPluginsFromDirectory(string Directory)
		{
			string CurDir = System.IO.Directory.GetCurrentDirectory();
			string PluginDir = Path.Combine(Directory, "Plugins");

			System.IO.Directory.SetCurrentDirectory(PluginDir);
			
			try
			{
				string PluginName;

				//along all files suche nach Plugins:
				DirectoryInfo pluginDirInfo = new DirectoryInfo(PluginDir);

				FileInfo[] pluginDirFiles = pluginDirInfo.GetFiles("RAnts*Plugin.dll");
			
				ObjectHandle Handle;

				foreach(FileInfo f in pluginDirFiles)
				{
					PluginName = f.Name;
					// Drops the last four characters, so "RAntsAntPlugin.dll" becomes
					// "RAntsAntPlugin", which is used as the namespace of the type
					// "RAntsAntPlugin.PluginInfo".
					PluginName = PluginName.Remove(PluginName.Length - 4);
					// The bare file name works only because the current directory was switched to
					// the plugin folder.
					Handle = Activator.CreateInstanceFrom(
						f.Name,
						PluginName + ".PluginInfo");

					IPluginInfo Plugin = Handle.Unwrap() as IPluginInfo;

					AddPlugin(new RAntPlugin(Plugin.Name, Plugin));
				}
			}
			finally
			{
				System.IO.Directory.SetCurrentDirectory(CurDir);
			}
		}

		public void AddPlugin(RAntPlugin nPlugin)
		{
			// Once the array is full, further plugins are discarded without notice.
			if(MaxIndex < mPlugins.Length)
			{
				mPlugins[MaxIndex] = nPlugin;
				mMaxIndex += 1;
			}
		}
		
		public RAntAbstractColonyCluster GetCluster(int Index)
		{
			return mPlugins[Index].mInterface.GetCluster();
		}

		public RAntAbstractColonyCluster GetCluster(string PluginName)
		{
			for(int i=0; i < MaxIndex; i++)
			{
				if(PluginName == mPlugins[i].mName)
					return mPlugins[i].mInterface.GetCluster();
			}

			// Reached when no loaded plugin has this name; with duplicate names, the first one
			// loaded wins.
			return null;
		}
	}
}
