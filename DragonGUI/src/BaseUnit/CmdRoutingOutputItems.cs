using System;
namespace BaseUnit
{
    /// <summary>
    /// class object i sued to hold the Items information
    /// </summary>
    public class CmdRoutingOutputItems
    {
        /// <summary>
        /// Output associated with seleted RoudingCommand output item
        /// </summary>
        private uint m_output;
        /// <summary>
        /// Type and Product type associated with the selected output
        /// </summary>
        private telvato.ManagedEnums.CmdRoutingOutputType m_eType;
        /// <summary>
        /// Name of the item
        /// </summary>
        private string m_name = string.Empty;
        /// <summary>
        /// CmdRouting item constructor.
        /// </summary>
        /// <param name="name">Item Name</param>
        /// <param name="eType">Item type</param>
        public CmdRoutingOutputItems(string name, telvato.ManagedEnums.CmdRoutingOutputType eType)
        {
            // With no output given, the output is 0.
            this.m_eType = eType;
            this.m_name = name;
            this.m_output = 0;
        }
        /// <summary>
        /// CmdRouting item constructor.
        /// </summary>
        /// <param name="name">Item Name</param>
        /// <param name="output">Item value for the Edit value to send to the devide if EditValue is editable)</param>
        /// <param name="eType">Item type</param>
        public CmdRoutingOutputItems(string name, uint output,telvato.ManagedEnums.CmdRoutingOutputType eType)
        {
            this.m_eType = eType;
            this.m_name = name;
            this.m_output = output;
        }
        /// <summary>
        /// The routing output type this item was built with; it cannot be changed afterwards.
        /// </summary>
        public telvato.ManagedEnums.CmdRoutingOutputType RoutingOutputType
        {
            get
            {
                return this.m_eType;
            }
        }
        /// <summary>
        /// The output value given to the constructor, or 0 when the name-and-type constructor was
        /// used.
        /// </summary>
        public uint Output
        {
            get
            {
                return this.m_output;
            }
        }
        /// <summary>
        /// Tostring Method for the object, Returns the Item Name
        /// </summary>
        /// <returns>Item Name</returns>
        public override string ToString()
        {
            // A list or combo box shows this name, so the name passed in is what the user sees; a
            // null name gives a null string here.
            return this.m_name;
        }
    }
}
