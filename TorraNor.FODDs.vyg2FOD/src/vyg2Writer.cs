/*
 * Exposes a COM-creatable publisher whose Publish call hands a summary to a ResourcesExport that
 * writes into OutputPath. Publish uses the mask's prescription bit to choose between the
 * prescription and the resource publishing routine, runs Export only if that routine returned
 * true, and then keeps the export's response as ResultXML. The CallBack and SyncFactory values
 * held at the time of the call are passed into the export.
 */
using System;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using System.Runtime.InteropServices;
using TorraNor.COM.FODM;

namespace TorraNor.FODDs.vyg2FOD
{
    /// <summary>
    /// COM clients create and identify this class by the fixed Guid and ProgId, so changing either
    /// changes its registered identity.
    /// </summary>
    [Guid("27f4325c-c42b-4b8e-a56a-faa05ac5be06")]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [ProgId("vyg2FOD.vyg2Writer")]
    [Serializable()]
    public class vyg2Writer : TorraNor.COM.FODM.IfoPublisher, TorraNor.COM.FODM.IfoSyncFODD, _vyg2Writer
    {
        /// <summary>
        /// This mask has every one of the low 15 bits set except the RX bit, so PublishResources
        /// passes every publish mask bit but prescriptions to Publish.
        /// </summary>
        private const int AllMask = 0x7FFF & ~(int)FODM_PublishMasks.FODM_PUBLISHMASK_RX;

        /// <summary>
        /// Wrapped in a new Callback object on each Publish call rather than used directly.
        /// </summary>
        private IfoCallBack _callback;
        private XmlWriter _response;
        private System.Text.StringBuilder _builder;
        private string _language = "";
        private string _name = "VYG 2 FODD"; // CONST
        private string _version = "1.0.0"; // CONST
        private string _context = "";
        private string _outputPath = "";
        /// <summary>
        /// Holds the response of the last Publish that reached the end of its try block; if Publish
        /// throws, the value from the previous call remains.
        /// </summary>
        private string _resultXML = "";
        private IfoProperty _availableChannels = null;
        private IfoProperty _filenameTemplate = null;
        private TorraNor.COM.UOM.ImpsUOMValue _gridSize = null;
        private TorraNor.COM.FODM.IfoProperties _properties = null;
        private TorraNor.COM.FODM.IfoSyncFactory _syncFactory = null;

        #region Constructor
        public vyg2Writer()
        {
            // The property collection is created from a ProgID string through the Globals factory;
            // the explicit cast throws InvalidCastException if the object returned does not
            // implement IfoProperties.
            _properties = (IfoProperties)Globals.Instance.CreateObject("FODM.foProperties");
        }
        #endregion

        #region IfoPublisher Members
        public IfoProperty AvailableChannels
        {
            get
            {
                return _availableChannels;
            }
        }

        public IfoCallBack CallBack
        {
            get
            {
                return _callback;
            }
            set
            {
                _callback = value;
            }
        }

        public string Context
        {
            get
            {
                return _context;
            }
            set
            {
                _context = value;
            }
        }

        public IfoProperty FilenameTemplate
        {
            get
            {
                return _filenameTemplate;
            }
        }

        public TorraNor.COM.UOM.ImpsUOMValue GridSize
        {
            get
            {
                return _gridSize;
            }
        }

        public string Language
        {
            get
            {
                return _language;
            }
            set
            {
                _language = value;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
        }

        public string OutputPath
        {
            get
            {
                return _outputPath;
            }
            set
            {
                _outputPath = value;
            }
        }

        public IfoProperties Properties
        {
            get
            {
                return _properties;
            }
        }

        public string ResultXML
        {
            get
            {
                return _resultXML;
            }
        }

        public string Version
        {
            get
            {
                return _version;
            }
        }

        public string BuildRxFilename(IfoSummary3 oSummary, string sDomainKey, string sTaskKey, FODM_RxTypes eRxType, string sResourceKey)
        {
            return "";
        }

        public bool PreviewRxs(IfoSummary3 oSummary, FODM_PublishFlags eFlags)
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

        public bool Publish(TorraNor.COM.FODM.IfoSummary3 oSummary, TorraNor.COM.FODM.FODM_PublishMasks eMask, TorraNor.COM.FODM.FODM_PublishFlags eFlags)
        {
            bool retVal = false;
            try
            {
                Callback c = new Callback(_callback);
                ResourcesExport re = new ResourcesExport(_outputPath);

                // eMask is used only for this test, so any mask that includes the RX bit takes the
                // prescription path, whatever other bits are set. For example, AllMask from
                // PublishResources lacks this bit and takes the resource path.
                if ((eMask & TorraNor.COM.FODM.FODM_PublishMasks.FODM_PUBLISHMASK_RX) ==
                    TorraNor.COM.FODM.FODM_PublishMasks.FODM_PUBLISHMASK_RX)
                {
                    retVal = re.Publishvyg2Rxs(oSummary, eFlags, _syncFactory, c);
                }
                else
                {
                    retVal = re.Publishvyg2Resources(oSummary, eFlags, _syncFactory, c);
                }

                // A false result from the publishing step skips Export, and the method then
                // returns false.
                if (retVal)
                {
                    retVal = re.Export();
                }

                // The response is read on both success and failure, so ResultXML also describes an
                // unsuccessful run.
                _resultXML = re.Response;
            }
            catch (System.Exception ex)
            {
                // Every exception from the steps above is rethrown with the original as
                // InnerException, and _resultXML is not updated.
                throw new Exception("Publish failed unexpectedly", ex);
            }

            return retVal;
        }

        /// <summary>
        /// Reuses Publish with every low publish bit except RX, so resources are always sent down
        /// the non-prescription path.
        /// </summary>
        public bool PublishResources(IfoSummary3 oResources, FODM_PublishFlags eFlags)
        {
            return this.Publish(oResources, (FODM_PublishMasks)AllMask, eFlags);
        }

        public bool PublishRxs(IfoSummary3 oSummary, FODM_PublishFlags eFlags)
        {
            return true;
        }

        public bool ValidateRxFilename(string sFileName)
        {
            throw new System.Exception("The method or operation is not implemented.");
        }

        #endregion

        #region IfoSyncFODD Members

        /// <summary>
        /// Stored as given and passed directly to the ResourcesExport publishing methods when
        /// Publish runs.
        /// </summary>
        public IfoSyncFactory SyncFactory
        {
            get
            {
                return _syncFactory;
            }
            set
            {
                _syncFactory = value;
            }
        }
        #endregion
    }
}
