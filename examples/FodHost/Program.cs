/*
 * Drives the plug-in as a host would, printing each step to the console. It creates the
 * descriptions object by ProgID, lists every description and instantiates its reader or publisher.
 * One of those readers then loads device properties into a loader and validates the given folder
 * with that same loader. Finally the zero-length repair runs on the folder through a late-bound
 * call.
 */
using System;
using Microsoft.VisualBasic;
using TorraNor.COM.FODM;
using TorraNor.COM.Host;

namespace FodHost
{
    /// <summary>
    /// The host's part: create the plug-in by ProgID, list what it offers, instantiate its readers
    /// and publisher, load a reader's device properties, validate a folder and repair it.
    /// Usage: FodHost.exe FOLDER
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.WriteLine("Usage: FodHost.exe FOLDER");
                // Exit code 2 marks wrong usage; success returns 0.
                return 2;
            }
            string folder = args[0];

            IfoFODDDescriptions descriptions = (IfoFODDDescriptions)Interaction.CreateObject("vyg2FOD.fodDescriptions");
            Console.WriteLine("{0} {1}: {2} descriptions", descriptions.Name, descriptions.Version, descriptions.Count);

            IfoFODD reader = null;
            foreach (IfoFODDDescription d in descriptions)
            {
                Console.WriteLine("  {0,-14} {1,-20} {2,-26} {3}", d.Key, d.Name, d.Description, d.ProgID);
                if ((bool)d.IsFODD)
                {
                    IfoFODD fodd = descriptions.InstantiateFODD(d.Key);
                    Console.WriteLine("    reader: {0}", fodd == null ? "(not created)" : fodd.GetType().FullName);
                    // Keeps the first non-null reader created; later readers are only listed.
                    reader = reader ?? fodd;
                }
                if ((bool)d.IsPublisher)
                {
                    IfoPublisher publisher = descriptions.InstantiatePublisher(d.Key);
                    Console.WriteLine("    publisher: {0} \"{1}\" context {2}", publisher.GetType().FullName, publisher.Name, publisher.Context);
                }
            }

            foDeviceLoader loader = new foDeviceLoader();
            reader.LoadDeviceProperties(loader);
            Console.Write("Device properties:");
            foreach (foDeviceProperty p in loader.DeviceProperties)
                Console.Write(" " + p.Name);
            Console.WriteLine();
            Console.WriteLine("File columns:");
            foreach (foFilesProperty c in loader.FilesProperties)
                Console.WriteLine("  {0,-10} width {1}", c.Name, c.Width);

            // Uses the loader that LoadDeviceProperties just filled; the file count printed next
            // is read from that loader's device after validation.
            bool valid = reader.ValidateFolder(loader, folder, new foCallBack());
            Console.WriteLine("ValidateFolder({0}): {1}, {2} files listed", folder, valid, loader.Device.Files.Count);

            object repair = Interaction.CreateObject("vyg2FOD.vyg2ZeroLengthRepair");
            // The repair object is reached by name through late binding, and its Repair method
            // returns a bool.
            bool repaired = (bool)Interaction.CallByName(repair, "Repair", CallType.Method, folder);
            Console.WriteLine("Zero-length repair renamed files: {0}", repaired);
            return 0;
        }
    }
}
