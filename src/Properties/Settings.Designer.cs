namespace QuateFen.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string VonDat {
            get { return ((string)(this["VonDat"])); }
            set { this["VonDat"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string BisDat {
            get { return ((string)(this["BisDat"])); }
            set { this["BisDat"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string VonDatLohn {
            get { return ((string)(this["VonDatLohn"])); }
            set { this["VonDatLohn"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string BisDatLohn {
            get { return ((string)(this["BisDatLohn"])); }
            set { this["BisDatLohn"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string VonDatKontakt {
            get { return ((string)(this["VonDatKontakt"])); }
            set { this["VonDatKontakt"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string BisDatKontakt {
            get { return ((string)(this["BisDatKontakt"])); }
            set { this["BisDatKontakt"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Dateipfad {
            get { return ((string)(this["Dateipfad"])); }
            set { this["Dateipfad"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string FileDialogPath {
            get { return ((string)(this["FileDialogPath"])); }
            set { this["FileDialogPath"] = value; }
        }
    }
}
