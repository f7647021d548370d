using System.IO;

namespace TorraNor.Utilities.CommandLines {
    /// <summary>
    /// In the interpreter, the @ notation is expanded to mean the contents of the file
    /// specified. The contents of the file is treated as though they were typed on the
    /// command line. 
    /// </summary>
    public class alvevanCommandLineParser {

        public static alvevanCommandLineParameters GetParameters(params string[] args) {
            alvevanCommandLineParameters retVal = new alvevanCommandLineParameters();
            alvevanCommandLineParameter clp = null;
            int tmpIndex = 0;

            foreach (string arg in args) {
                // Blank arguments are dropped after trimming.
                string tmp = arg.Trim();
                if (tmp.Length > 0) {
                    if (tmp.StartsWith("@")) {
                        // Nested @ lines in the file are expanded recursively through
                        // GetArgsInFile.
                        foreach (alvevanCommandLineParameter parameter in GetArgsInFile(tmp.Substring(1)))
                            retVal.Add(parameter);
                    }
                    else if (tmp.StartsWith("-") || tmp.StartsWith("/")) {
                        clp = new alvevanCommandLineParameter(tmp);
                        retVal.Add(clp);
                    }
                    else {
                        // This is a value, not a parameter
                        if (clp != null) {
                            // Every later value keeps appending to this same switch until another
                            // switch appears; a quoted positional value ends at its closing quote.
                            clp.Append(tmp);
                            if (tmp.EndsWith("\"") && clp.Name.StartsWith("~")) clp = null;
                        }
                        else {
                            // This is not a proceeding parameter, assume this is a value that requires to be wrapped
                            clp = new alvevanCommandLineParameter("-~" + tmpIndex.ToString() + ":" + tmp);
                            retVal.Add(clp);
                            tmpIndex++;
                            // An opening quote without a closing one keeps clp, so following
                            // pieces append until the quoted value ends.
                            if (!tmp.StartsWith("\"") || tmp.EndsWith("\"")) clp = null;
                        }
                    }
                }
            }

            return retVal;
        }

        public static alvevanCommandLineParameters GetArgsInFile(string filename) {
            alvevanCommandLineParameters retVal = new alvevanCommandLineParameters();
            // Throws if the file cannot be opened; the file name is used as given, relative to the
            // current directory.
            using (StreamReader sr = File.OpenText(filename)) {
                for (string line = sr.ReadLine(); line != null; line = sr.ReadLine()) {
                    // Each line is split on single spaces only and parsed on its own, so a value
                    // never carries over to a switch from an earlier line.
                    foreach (alvevanCommandLineParameter parameter in GetParameters(line.Split(' ')))
                        retVal.Add(parameter);
                }
            }
            return retVal;
        }
    }
}
