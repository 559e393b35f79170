/*
 * Holds one list entry as a plain record: an integer identifier, a string value, a sort order and
 * an external identifier, each exposed through a read-write property with no validation.
 */
namespace Zentevik.Obtedex.TherapyDataContainers.DataParsing.Common
{
    public class GenericListItem
    {
        #region Instance Members
        private int dataID;
        private string dataValue;
        private int sortOrder;
        private string externalId;
        #endregion

        #region Constructors
        public GenericListItem()
        {
        }

        /// <summary>
        /// Sets only the identifier and value; SortOrder stays 0 and ExternalId stays null until
        /// they are assigned through their properties.
        /// </summary>
        public GenericListItem(int dataID, string dataValue)
        {
            this.dataID = dataID;
            this.dataValue = dataValue;
        }
        #endregion

        #region Public Properties

        public int DataID
        {
            get { return dataID; }
            set { this.dataID = value; }
        }

        public string DataValue
        {
            get { return dataValue; }
            set { this.dataValue = value; }
        }

        public int SortOrder
        {
            get { return this.sortOrder; }
            set { this.sortOrder = value; }
        }

        public string ExternalId
        {
            get { return externalId; }
            set { this.externalId = value; }
        }
        #endregion
    }
}
