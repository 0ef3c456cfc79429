/*
 * Reads volume and defragmentation data through Windows Management Instrumentation and starts a
 * program as a WMI process, returning results as lists of string dictionaries.
 * DefragAnalyzeVolumes lists non-system volumes and passes each DeviceID to DefragAnalyzer, which
 * runs the volume's DefragAnalysis method. UserAccountPassword hands a fixed program name to
 * ExecuteEXE. For the exception types each method catches, it does not throw; it returns a list
 * ending in a dictionary whose "ERRO" key holds the message and stack trace, so callers must check
 * for that key before reading other fields.
 */
using Business;
using System;
using System.Collections.Generic;
using System.Management;

namespace RenvoVel
{
    public static class WMIMethodsController
    {
        /// <summary>
        /// Keeps only volumes whose analysis gives DefragRecommended as exactly "False"; volumes
        /// with an empty DeviceID, a failed analysis or a recommended defrag are dropped. Each kept
        /// dictionary has the nine queried properties plus a "DIV" entry.
        /// </summary>
        public static List<Dictionary<string, string>> DefragAnalyzeVolumes()
        {
            List<Dictionary<string, string>> listObjectsOriginal = new List<Dictionary<string, string>>();
            Dictionary<string, string> objectsOriginal = new Dictionary<string, string>();

            try
            {

                ManagementObjectSearcher mos = new ManagementObjectSearcher(@"root\CIMV2", "SELECT Caption,BootVolume,DeviceID,DriveType,FileSystem,FreeSpace,Capacity,Label,SystemVolume FROM Win32_Volume where SystemVolume='False'");

                foreach (ManagementObject o in mos.Get())
                {
                    objectsOriginal.Add("Caption", Util.GetValue(o["Caption"]));
                    objectsOriginal.Add("BootVolume", Util.GetValue(o["BootVolume"]));
                    objectsOriginal.Add("DeviceID", Util.GetValue(o["DeviceID"]));
                    objectsOriginal.Add("DriveType", Util.GetValue(o["DriveType"]));
                    objectsOriginal.Add("FileSystem", Util.GetValue(o["FileSystem"]));
                    objectsOriginal.Add("FreeSpace", Util.GetValue(o["FreeSpace"]));
                    objectsOriginal.Add("Capacity", Util.GetValue(o["Capacity"]));
                    objectsOriginal.Add("Label", Util.GetValue(o["Label"]));
                    objectsOriginal.Add("SystemVolume", Util.GetValue(o["SystemVolume"]));
                    objectsOriginal.Add("DIV", "DIV");

                    //Verifica se perciso desfragmentar o disco
                    var deviceID = Util.GetValue(o["DeviceID"]);
                    if (deviceID != string.Empty)
                    {
                        // Analysis returns a one-element list; if it failed, that element has only
                        // "ERRO", and the volume is left out.
                        var analyzeRes = DefragAnalyzer(deviceID)[0];

                        if (analyzeRes.TryGetValue("DefragRecommended", out string defragRecommended) && defragRecommended == "False")
                        {
                            listObjectsOriginal.Add(objectsOriginal);
                        }
                    }

                    // A new dictionary per volume is required: the list stores references, and
                    // reusing one would make Add throw on the duplicate "Caption" key for the
                    // second volume.
                    objectsOriginal = new Dictionary<string, string>();

                }

                return listObjectsOriginal;

            }
            catch (ManagementException ex)
            {
                ErrorHandler.getInstance().handle(ex);
                // The error goes into the current volume's dictionary, so that entry may also hold
                // that volume's properties. Volumes kept before the failure stay ahead of it, e.g.
                // two kept volumes then a failure give three entries.
                objectsOriginal.Add("ERRO", ex.Message + " - " + ex.StackTrace);
                listObjectsOriginal.Add(objectsOriginal);

                return listObjectsOriginal;
            }
            catch (Exception ex)
            {
                ErrorHandler.getInstance().handle(ex);
                objectsOriginal.Add("ERRO", ex.Message + " - " + ex.StackTrace);
                listObjectsOriginal.Add(objectsOriginal);

                return listObjectsOriginal;
            }


        }

        public static List<Dictionary<string, string>> DefragAnalyzer(string VolumeId)
        {
            List<Dictionary<string, string>> listObjectsOriginal = new List<Dictionary<string, string>>();
            Dictionary<string, string> objectsOriginal = new Dictionary<string, string>();

            try
            {
                // Doubles backslashes and escapes single quotes so the ID fits inside the quoted
                // object path, e.g. a\b'c becomes a\\b\'c; null becomes an empty ID.
                string escapedVolumeId = (VolumeId ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'");

                using (ManagementObject defragVolume = new ManagementObject(@"root\CIMV2", "Win32_Volume.DeviceID='" + escapedVolumeId + "'", null))
                {
                    // DefragAnalysis is called with no input parameters; both output values are
                    // turned into strings by Util.GetValue.
                    using (ManagementBaseObject outParams = defragVolume.InvokeMethod("DefragAnalysis", null, null))
                    {
                        string defragRecommended = Util.GetValue(outParams["DefragRecommended"]);
                        string returnValue = Util.GetValue(outParams["ReturnValue"]);

                        objectsOriginal.Add("DefragRecommended", defragRecommended);
                        objectsOriginal.Add("ReturnValue", returnValue);

                    }
                }

                // On success the list holds one dictionary with the keys DefragRecommended and
                // ReturnValue. Only ManagementException is caught here; any other exception
                // reaches the caller, which in DefragAnalyzeVolumes ends in its general catch.
                listObjectsOriginal.Add(objectsOriginal);

                return listObjectsOriginal;

            }
            catch (ManagementException ex)
            {
                objectsOriginal.Add("ERRO", ex.Message + " - " + ex.StackTrace);
                listObjectsOriginal.Add(objectsOriginal);

                return listObjectsOriginal;
            }
        }

        /// <summary>
        /// Starts netplwiz.exe through ExecuteEXE and returns its one-element result. ExecuteEXE
        /// already catches ManagementException itself, so this catch only sees one that escapes it.
        /// </summary>
        public static List<Dictionary<string, string>> UserAccountPassword()
        {
            List<Dictionary<string, string>> listObjectsOriginal = new List<Dictionary<string, string>>();
            Dictionary<string, string> objectsOriginal = new Dictionary<string, string>();

            try
            {
                listObjectsOriginal = ExecuteEXE("netplwiz.exe");
                return listObjectsOriginal;

            }
            catch (ManagementException ex)
            {
                objectsOriginal.Add("ERRO", ex.Message + " - " + ex.StackTrace);
                listObjectsOriginal.Add(objectsOriginal);

                return listObjectsOriginal;
            }
        }

        private static List<Dictionary<string, string>> ExecuteEXE(string strEXE)
        {
            List<Dictionary<string, string>> listObjectsOriginal = new List<Dictionary<string, string>>();
            Dictionary<string, string> objectsOriginal = new Dictionary<string, string>();

            try
            {
                object[] theProcessToRun = { strEXE };

                ConnectionOptions theConnection = new ConnectionOptions();
                theConnection.EnablePrivileges = true;
                // Local-machine cimv2 scope with privileges enabled on the connection.
                ManagementScope theScope = new ManagementScope("\\\\.\\root\\cimv2", theConnection);

                ManagementClass theClass = new ManagementClass(theScope, new ManagementPath("Win32_Process"), new ObjectGetOptions());

                // The single argument is the command line for Win32_Process.Create. The method's
                // output is not read, so "Run" is set to "true" whenever this call returns without
                // throwing.
                theClass.InvokeMethod("Create", theProcessToRun);

                objectsOriginal.Add("Run", "true");
                listObjectsOriginal.Add(objectsOriginal);

                return listObjectsOriginal;

            }
            catch (ManagementException err)
            {
                objectsOriginal.Add("ERRO", err.Message + " - " + err.StackTrace);
                listObjectsOriginal.Add(objectsOriginal);

                return listObjectsOriginal;

            }

        }
    }
}
