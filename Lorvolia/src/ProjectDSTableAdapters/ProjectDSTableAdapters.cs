namespace Lorvolia.ProjectDSTableAdapters {
    
    
    /// <summary>
    ///Represents the connection and commands used to retrieve and save data.
    ///</summary>
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    public class ClientTableAdapter : global::System.ComponentModel.Component {
        
        public ClientTableAdapter() {
            this.ClearBeforeFill = true;
        }
        
        public bool ClearBeforeFill { get; set; }
    }
    
    /// <summary>
    ///Represents the connection and commands used to retrieve and save data.
    ///</summary>
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    public class SiteTableAdapter : global::System.ComponentModel.Component {
        
        public SiteTableAdapter() {
            this.ClearBeforeFill = true;
        }
        
        public bool ClearBeforeFill { get; set; }
    }
    
    /// <summary>
    ///Represents the connection and commands used to retrieve and save data.
    ///</summary>
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    public class ContractorTableAdapter : global::System.ComponentModel.Component {
        
        public ContractorTableAdapter() {
            this.ClearBeforeFill = true;
        }
        
        public bool ClearBeforeFill { get; set; }
    }
}
