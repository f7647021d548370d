/*
 * Lists and reads as-applied task data stored in card folders for a COM host. ValidateFolder opens
 * the given folder, or its matching child folders, as cards and adds one vyg2File per task of
 * eight operation types to the device loader's file list. ReadFiles reads each selected file
 * through the virtual ReadFile, so a derived reader can change how one file is read. Progress runs
 * through a FODMCallbackForwarder with 100 steps per file or folder, and its Offset moves on after
 * each.
 */
using System;
using System.Diagnostics;
using System.IO;

using System.Runtime.InteropServices;
using TorraNor.COM.FODM;

using CNHVoyager2;

namespace TorraNor.FODDs.vyg2FOD 
{ 
	/// <summary>
	/// COM clients create this class by this Guid or ProgId, so changing either breaks existing
	/// registrations.
	/// </summary>
	[Guid("E72E4E17-B999-4bc4-85A3-878AA09D25EB"), ClassInterface(ClassInterfaceType.AutoDispatch)]
	[ProgId("vyg2FOD.vyg2AsAppliedReader")]
	[Serializable]
	public class vyg2AsAppliedReader : IfoFODD,_vyg2AsAppliedReader
	{
		/// <summary>
		/// Only MultiSelect starts true, and nothing in the class assigns any capability flag
		/// afterwards.
		/// </summary>
		private bool _canAdvanced = false;
		private bool _canSelectProducts = false;
		private bool _canSetSensors = false;
		private bool _canSummarize = false;
		private bool _multiSelect = true;
		private string _context = "";
		private string _language = "EN";
		private string _name = "vyg2AsAppliedReader";
		private string _syncName = "";
		private string _version = "";

		public vyg2AsAppliedReader()
		{}

		public bool CanAdvanced
		{
			get
			{
				return _canAdvanced;
			}
		}
		public bool CanSelectProducts
		{
			get
			{
				return _canSelectProducts;
			}
		}
		public bool CanSetSensors
		{
			get
			{
				return _canSetSensors;
			}
		}
		public bool CanSummarize
		{
			get
			{
				return _canSummarize;
			}
		}
		public string Context
		{
			set
			{
				_context = value;
			}
			get
			{
				return _context;
			}
		}
		public string Language
		{
			set
			{
				_language = value;
			}
			get
			{
				return _language;
			}
		}
		public bool MultiSelect
		{
			get
			{
				return _multiSelect;
			}
		}
		public string Name
		{
			get
			{
				return _name;
			}
		}

		public string SyncName
		{
			get
			{
				return _syncName;
			}
		}

		public string Version
		{
			get
			{
				return _version;
			}
		}

		/// <summary>
		/// Registers six device-level properties and eight left-aligned file-list columns with
		/// their widths; it always reports true.
		/// </summary>
		public bool LoadDeviceProperties(IfoDeviceLoader loader)
		{
			loader.AddDeviceProperty("Grower", "Grower", "");
			loader.AddDeviceProperty("Task", "Task", "");
			loader.AddDeviceProperty("Commodity", "Commodity", "");
			loader.AddDeviceProperty("Farm", "Farm", "");
			loader.AddDeviceProperty("Field", "Field", "");
			loader.AddDeviceProperty("Load", "Load", "");

			loader.AddFilesProperty("Task", "Task", 70, FODM_ColumnAlignments.ColumnAlignment_Left, true);
			loader.AddFilesProperty("Farm", "Farm", 100, FODM_ColumnAlignments.ColumnAlignment_Left, true);
			loader.AddFilesProperty("Field", "Field", 120, FODM_ColumnAlignments.ColumnAlignment_Left, true);
			loader.AddFilesProperty("Crop", "Crop", 70, FODM_ColumnAlignments.ColumnAlignment_Left, true);
			loader.AddFilesProperty("StartTime", "StartTime", 80, FODM_ColumnAlignments.ColumnAlignment_Left, true);
			loader.AddFilesProperty("Acres", "Acres", 70, FODM_ColumnAlignments.ColumnAlignment_Left, true);
			loader.AddFilesProperty("LogName", "LogName", 70, FODM_ColumnAlignments.ColumnAlignment_Left, true);
			loader.AddFilesProperty("Season", "Season", 70, FODM_ColumnAlignments.ColumnAlignment_Left, true);

			return true;
		}
		/// <summary>
		/// A first pass counts the selected files so the range is selectedCount*100; with three
		/// selected the range is 0 to 300, and Offset is 0, 100 and 200 as each file is read.
		/// </summary>
		public bool ReadFiles(IfoSummaryLoader sl, IfoFiles files, IfoCallBack callBack)
		{
			FODMCallbackForwarder cb = new FODMCallbackForwarder(callBack);

			bool bRet = true;
			try
			{
				int selectedCount = 0;
				foreach (vyg2File vyg in files)
				{
					if (vyg.Selected)
						selectedCount++;
				}
				cb.StartProgress(FODM_ProgressTypes.ProgressType_Step, 0, selectedCount*100);
				foreach (vyg2File file in files)
				{
					if (file.Selected)
					{
						// The explicit cast throws InvalidCastException if the summary loader
						// lacks IfoSummaryLoader3, and the catch below turns that into a false
						// result.
						bRet = ReadFile(file, cb, (IfoSummaryLoader3)sl);
						cb.Offset = cb.Offset + 100;
					}

					// Only a selected file can set bRet to false, and that stops reading the
					// remaining files.
					if (!bRet)
						break;
				}
			}
			catch (Exception exp)
			{
				// An exception ends the loop and is reported as a failed read.
				Debug.WriteLine(exp.Message + "\r\n" + exp.StackTrace);
				bRet = false;
			}
			// EndProgress runs on both the normal and the exception path.
			cb.EndProgress();
			return bRet;
		}
		/// <summary>
		/// Reads one selected file into the summary; the harvest reader reads it as harvest data.
		/// </summary>
		internal virtual bool ReadFile(vyg2File file, FODMCallbackForwarder cb, IfoSummaryLoader3 sl)
		{
			return file.ReadAsApplied(cb, sl);
		}
		public bool ShowAdvanced()
		{
			if (_canAdvanced)
				throw new System.Exception("The method or operation is not implemented.");

			return true;
		}
		public bool ShowSummary()
		{
			if (_canAdvanced)
				throw new System.Exception("The method or operation is not implemented.");

			return true;
		}
		/// <summary>
		/// Returns false only for a missing folder or an exception; an existing folder returns true
		/// even when no task was added.
		/// </summary>
		public bool ValidateFolder(IfoDeviceLoader oDeviceLoader, string sFolder, IfoCallBack oCallBack)
		{

			FODMCallbackForwarder cb = new FODMCallbackForwarder(oCallBack);

			try
			{
				DirectoryInfo idx = new DirectoryInfo(sFolder);

				if (idx.Exists)
				{
					// A folder ending .cn1 or named Repository is opened as one card; any other
					// folder is searched one level down for both kinds.
					if (idx.Extension.Equals(".cn1", StringComparison.OrdinalIgnoreCase))
					{
						ValidateOneFolder(idx, oDeviceLoader, cb);
					}
					else if (idx.Name.Equals("Repository", StringComparison.OrdinalIgnoreCase))
					{
						ValidateOneFolder(idx, oDeviceLoader, cb);
					}
					else
					{
						// Each call runs its own progress range from StartProgress to EndProgress,
						// one after the other.
						ValidateChildFolders(oDeviceLoader,cb,idx,"*.cn1");
						ValidateChildFolders(oDeviceLoader, cb, idx, "Repository");
					}

					return true;
				}

				return false;
			}
			catch (Exception exp)
			{
				Debug.WriteLine(exp.Message);
				cb.EndProgress();
				return false;
			}
		}

		void ValidateChildFolders(IfoDeviceLoader oDeviceLoader, FODMCallbackForwarder cb, DirectoryInfo folder, string pattern)
		{
			// The pattern is matched with the name's case ignored, as ValidateFolder matches.
			DirectoryInfo[] idxs = Array.FindAll(folder.GetDirectories(), d => Microsoft.VisualBasic.CompilerServices.LikeOperator.LikeString(d.Name, pattern, Microsoft.VisualBasic.CompareMethod.Text));
			// With no matching folders the range is 0 to 0 and the loop does nothing.
			cb.StartProgress(FODM_ProgressTypes.ProgressType_Step, 0, idxs.Length * 100);
			foreach (DirectoryInfo idx in idxs)
			{
				ValidateOneFolder(idx, oDeviceLoader, cb);
				cb.Offset = cb.Offset + 100;
			}
			cb.EndProgress();
		}

		void ValidateOneFolder(DirectoryInfo index, IfoDeviceLoader oDeviceLoader, IfoCallBack callback)
		{	
			ICNHV2Card card = COMInterop.Utils.CreateCardObject();
			card.OpenCard(index.FullName);
			foreach (ICNHV2Farm farm in card.FarmCollection)
			{

				string growerSUID = farm.GrowerSUID;
				CNHV2Grower growerp = null;

				Grower grower = null;

				// When the lookup by the farm's grower SUID finds a match, growerp supplies the
				// name and SUID; otherwise the farm's own grower name is used with that SUID.
				if (!card.GrowerCollection.IsGrowerInColl(ref growerSUID, ref growerp))
				{
					grower = new Grower(farm.GrowerName, growerSUID);
				}
				else
				{
					grower = new Grower(growerp.Name, growerp.SUID);
				}

				foreach (ICNHV2Field field in farm.FieldCollection)
				{
					foreach (ICNHV2Task task in field.TaskCollection)
					{
						// The negated chain of inequalities is true when the operation type is one
						// of the eight listed; tasks of any other type are skipped.
						if (!(task.OperationType != CNHV2OperationType.CNHV2_OpType_Spreading
							&& task.OperationType != CNHV2OperationType.CNHV2_OpType_DryFertilizer
							&& task.OperationType != CNHV2OperationType.CNHV2_OpType_LiquidFertilizer
							&& task.OperationType != CNHV2OperationType.CNHV2_OpType_Planting
							&& task.OperationType != CNHV2OperationType.CNHV2_OpType_Harvesting
							&& task.OperationType != CNHV2OperationType.CNHV2_OpType_Tillage
							&& task.OperationType != CNHV2OperationType.CNHV2_OpType_SeedTreatment
							&& task.OperationType != CNHV2OperationType.CNHV2_OpType_Spraying))
						{
							Debug.WriteLine(task.Name+"\t"+task.SUID);
							// Each file is given the folder, card, grower, farm, field and task it
							// came from.
							vyg2File vyg = new vyg2File(index, card, grower, farm, field, task); ;
							oDeviceLoader.Device.Files.Add(vyg);
						}
					}
				}
			}
		}
	}
}
