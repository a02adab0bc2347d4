namespace MHX_Talisman_Editor {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class DataMHXX_ja {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DataMHXX_ja() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MHX_Talisman_Editor.DataMHXX_ja", typeof(DataMHXX_ja).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべてのリソース検索に対し、
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string rare1 {
            get {
                return ResourceManager.GetString("rare1", resourceCulture);
            }
        }
        
        internal static string rare10 {
            get {
                return ResourceManager.GetString("rare10", resourceCulture);
            }
        }
        
        internal static string rare2 {
            get {
                return ResourceManager.GetString("rare2", resourceCulture);
            }
        }
        
        internal static string rare3 {
            get {
                return ResourceManager.GetString("rare3", resourceCulture);
            }
        }
        
        internal static string rare4 {
            get {
                return ResourceManager.GetString("rare4", resourceCulture);
            }
        }
        
        internal static string rare5 {
            get {
                return ResourceManager.GetString("rare5", resourceCulture);
            }
        }
        
        internal static string rare6 {
            get {
                return ResourceManager.GetString("rare6", resourceCulture);
            }
        }
        
        internal static string rare7 {
            get {
                return ResourceManager.GetString("rare7", resourceCulture);
            }
        }
        
        internal static string rare8 {
            get {
                return ResourceManager.GetString("rare8", resourceCulture);
            }
        }
        
        internal static string rare9 {
            get {
                return ResourceManager.GetString("rare9", resourceCulture);
            }
        }
        
        internal static string skill0 {
            get {
                return ResourceManager.GetString("skill0", resourceCulture);
            }
        }
        
        internal static string skill1 {
            get {
                return ResourceManager.GetString("skill1", resourceCulture);
            }
        }
        
        internal static string skill10 {
            get {
                return ResourceManager.GetString("skill10", resourceCulture);
            }
        }
        
        internal static string skill100 {
            get {
                return ResourceManager.GetString("skill100", resourceCulture);
            }
        }
        
        internal static string skill101 {
            get {
                return ResourceManager.GetString("skill101", resourceCulture);
            }
        }
        
        internal static string skill102 {
            get {
                return ResourceManager.GetString("skill102", resourceCulture);
            }
        }
        
        internal static string skill103 {
            get {
                return ResourceManager.GetString("skill103", resourceCulture);
            }
        }
        
        internal static string skill104 {
            get {
                return ResourceManager.GetString("skill104", resourceCulture);
            }
        }
        
        internal static string skill105 {
            get {
                return ResourceManager.GetString("skill105", resourceCulture);
            }
        }
        
        internal static string skill106 {
            get {
                return ResourceManager.GetString("skill106", resourceCulture);
            }
        }
        
        internal static string skill107 {
            get {
                return ResourceManager.GetString("skill107", resourceCulture);
            }
        }
        
        internal static string skill108 {
            get {
                return ResourceManager.GetString("skill108", resourceCulture);
            }
        }
        
        internal static string skill109 {
            get {
                return ResourceManager.GetString("skill109", resourceCulture);
            }
        }
        
        internal static string skill11 {
            get {
                return ResourceManager.GetString("skill11", resourceCulture);
            }
        }
        
        internal static string skill110 {
            get {
                return ResourceManager.GetString("skill110", resourceCulture);
            }
        }
        
        internal static string skill111 {
            get {
                return ResourceManager.GetString("skill111", resourceCulture);
            }
        }
        
        internal static string skill112 {
            get {
                return ResourceManager.GetString("skill112", resourceCulture);
            }
        }
        
        internal static string skill113 {
            get {
                return ResourceManager.GetString("skill113", resourceCulture);
            }
        }
        
        internal static string skill114 {
            get {
                return ResourceManager.GetString("skill114", resourceCulture);
            }
        }
        
        internal static string skill115 {
            get {
                return ResourceManager.GetString("skill115", resourceCulture);
            }
        }
        
        internal static string skill116 {
            get {
                return ResourceManager.GetString("skill116", resourceCulture);
            }
        }
        
        internal static string skill117 {
            get {
                return ResourceManager.GetString("skill117", resourceCulture);
            }
        }
        
        internal static string skill118 {
            get {
                return ResourceManager.GetString("skill118", resourceCulture);
            }
        }
        
        internal static string skill119 {
            get {
                return ResourceManager.GetString("skill119", resourceCulture);
            }
        }
        
        internal static string skill12 {
            get {
                return ResourceManager.GetString("skill12", resourceCulture);
            }
        }
        
        internal static string skill120 {
            get {
                return ResourceManager.GetString("skill120", resourceCulture);
            }
        }
        
        internal static string skill121 {
            get {
                return ResourceManager.GetString("skill121", resourceCulture);
            }
        }
        
        internal static string skill122 {
            get {
                return ResourceManager.GetString("skill122", resourceCulture);
            }
        }
        
        internal static string skill123 {
            get {
                return ResourceManager.GetString("skill123", resourceCulture);
            }
        }
        
        internal static string skill124 {
            get {
                return ResourceManager.GetString("skill124", resourceCulture);
            }
        }
        
        internal static string skill125 {
            get {
                return ResourceManager.GetString("skill125", resourceCulture);
            }
        }
        
        internal static string skill126 {
            get {
                return ResourceManager.GetString("skill126", resourceCulture);
            }
        }
        
        internal static string skill127 {
            get {
                return ResourceManager.GetString("skill127", resourceCulture);
            }
        }
        
        internal static string skill128 {
            get {
                return ResourceManager.GetString("skill128", resourceCulture);
            }
        }
        
        internal static string skill129 {
            get {
                return ResourceManager.GetString("skill129", resourceCulture);
            }
        }
        
        internal static string skill13 {
            get {
                return ResourceManager.GetString("skill13", resourceCulture);
            }
        }
        
        internal static string skill130 {
            get {
                return ResourceManager.GetString("skill130", resourceCulture);
            }
        }
        
        internal static string skill131 {
            get {
                return ResourceManager.GetString("skill131", resourceCulture);
            }
        }
        
        internal static string skill132 {
            get {
                return ResourceManager.GetString("skill132", resourceCulture);
            }
        }
        
        internal static string skill133 {
            get {
                return ResourceManager.GetString("skill133", resourceCulture);
            }
        }
        
        internal static string skill134 {
            get {
                return ResourceManager.GetString("skill134", resourceCulture);
            }
        }
        
        internal static string skill135 {
            get {
                return ResourceManager.GetString("skill135", resourceCulture);
            }
        }
        
        internal static string skill136 {
            get {
                return ResourceManager.GetString("skill136", resourceCulture);
            }
        }
        
        internal static string skill137 {
            get {
                return ResourceManager.GetString("skill137", resourceCulture);
            }
        }
        
        internal static string skill138 {
            get {
                return ResourceManager.GetString("skill138", resourceCulture);
            }
        }
        
        internal static string skill139 {
            get {
                return ResourceManager.GetString("skill139", resourceCulture);
            }
        }
        
        internal static string skill14 {
            get {
                return ResourceManager.GetString("skill14", resourceCulture);
            }
        }
        
        internal static string skill140 {
            get {
                return ResourceManager.GetString("skill140", resourceCulture);
            }
        }
        
        internal static string skill141 {
            get {
                return ResourceManager.GetString("skill141", resourceCulture);
            }
        }
        
        internal static string skill142 {
            get {
                return ResourceManager.GetString("skill142", resourceCulture);
            }
        }
        
        internal static string skill143 {
            get {
                return ResourceManager.GetString("skill143", resourceCulture);
            }
        }
        
        internal static string skill144 {
            get {
                return ResourceManager.GetString("skill144", resourceCulture);
            }
        }
        
        internal static string skill145 {
            get {
                return ResourceManager.GetString("skill145", resourceCulture);
            }
        }
        
        internal static string skill146 {
            get {
                return ResourceManager.GetString("skill146", resourceCulture);
            }
        }
        
        internal static string skill147 {
            get {
                return ResourceManager.GetString("skill147", resourceCulture);
            }
        }
        
        internal static string skill148 {
            get {
                return ResourceManager.GetString("skill148", resourceCulture);
            }
        }
        
        internal static string skill149 {
            get {
                return ResourceManager.GetString("skill149", resourceCulture);
            }
        }
        
        internal static string skill15 {
            get {
                return ResourceManager.GetString("skill15", resourceCulture);
            }
        }
        
        internal static string skill150 {
            get {
                return ResourceManager.GetString("skill150", resourceCulture);
            }
        }
        
        internal static string skill151 {
            get {
                return ResourceManager.GetString("skill151", resourceCulture);
            }
        }
        
        internal static string skill152 {
            get {
                return ResourceManager.GetString("skill152", resourceCulture);
            }
        }
        
        internal static string skill153 {
            get {
                return ResourceManager.GetString("skill153", resourceCulture);
            }
        }
        
        internal static string skill154 {
            get {
                return ResourceManager.GetString("skill154", resourceCulture);
            }
        }
        
        internal static string skill155 {
            get {
                return ResourceManager.GetString("skill155", resourceCulture);
            }
        }
        
        internal static string skill156 {
            get {
                return ResourceManager.GetString("skill156", resourceCulture);
            }
        }
        
        internal static string skill157 {
            get {
                return ResourceManager.GetString("skill157", resourceCulture);
            }
        }
        
        internal static string skill158 {
            get {
                return ResourceManager.GetString("skill158", resourceCulture);
            }
        }
        
        internal static string skill159 {
            get {
                return ResourceManager.GetString("skill159", resourceCulture);
            }
        }
        
        internal static string skill16 {
            get {
                return ResourceManager.GetString("skill16", resourceCulture);
            }
        }
        
        internal static string skill160 {
            get {
                return ResourceManager.GetString("skill160", resourceCulture);
            }
        }
        
        internal static string skill161 {
            get {
                return ResourceManager.GetString("skill161", resourceCulture);
            }
        }
        
        internal static string skill162 {
            get {
                return ResourceManager.GetString("skill162", resourceCulture);
            }
        }
        
        internal static string skill163 {
            get {
                return ResourceManager.GetString("skill163", resourceCulture);
            }
        }
        
        internal static string skill164 {
            get {
                return ResourceManager.GetString("skill164", resourceCulture);
            }
        }
        
        internal static string skill165 {
            get {
                return ResourceManager.GetString("skill165", resourceCulture);
            }
        }
        
        internal static string skill166 {
            get {
                return ResourceManager.GetString("skill166", resourceCulture);
            }
        }
        
        internal static string skill167 {
            get {
                return ResourceManager.GetString("skill167", resourceCulture);
            }
        }
        
        internal static string skill168 {
            get {
                return ResourceManager.GetString("skill168", resourceCulture);
            }
        }
        
        internal static string skill169 {
            get {
                return ResourceManager.GetString("skill169", resourceCulture);
            }
        }
        
        internal static string skill17 {
            get {
                return ResourceManager.GetString("skill17", resourceCulture);
            }
        }
        
        internal static string skill170 {
            get {
                return ResourceManager.GetString("skill170", resourceCulture);
            }
        }
        
        internal static string skill171 {
            get {
                return ResourceManager.GetString("skill171", resourceCulture);
            }
        }
        
        internal static string skill172 {
            get {
                return ResourceManager.GetString("skill172", resourceCulture);
            }
        }
        
        internal static string skill173 {
            get {
                return ResourceManager.GetString("skill173", resourceCulture);
            }
        }
        
        internal static string skill174 {
            get {
                return ResourceManager.GetString("skill174", resourceCulture);
            }
        }
        
        internal static string skill175 {
            get {
                return ResourceManager.GetString("skill175", resourceCulture);
            }
        }
        
        internal static string skill176 {
            get {
                return ResourceManager.GetString("skill176", resourceCulture);
            }
        }
        
        internal static string skill177 {
            get {
                return ResourceManager.GetString("skill177", resourceCulture);
            }
        }
        
        internal static string skill178 {
            get {
                return ResourceManager.GetString("skill178", resourceCulture);
            }
        }
        
        internal static string skill179 {
            get {
                return ResourceManager.GetString("skill179", resourceCulture);
            }
        }
        
        internal static string skill18 {
            get {
                return ResourceManager.GetString("skill18", resourceCulture);
            }
        }
        
        internal static string skill180 {
            get {
                return ResourceManager.GetString("skill180", resourceCulture);
            }
        }
        
        internal static string skill181 {
            get {
                return ResourceManager.GetString("skill181", resourceCulture);
            }
        }
        
        internal static string skill182 {
            get {
                return ResourceManager.GetString("skill182", resourceCulture);
            }
        }
        
        internal static string skill183 {
            get {
                return ResourceManager.GetString("skill183", resourceCulture);
            }
        }
        
        internal static string skill184 {
            get {
                return ResourceManager.GetString("skill184", resourceCulture);
            }
        }
        
        internal static string skill185 {
            get {
                return ResourceManager.GetString("skill185", resourceCulture);
            }
        }
        
        internal static string skill186 {
            get {
                return ResourceManager.GetString("skill186", resourceCulture);
            }
        }
        
        internal static string skill187 {
            get {
                return ResourceManager.GetString("skill187", resourceCulture);
            }
        }
        
        internal static string skill188 {
            get {
                return ResourceManager.GetString("skill188", resourceCulture);
            }
        }
        
        internal static string skill189 {
            get {
                return ResourceManager.GetString("skill189", resourceCulture);
            }
        }
        
        internal static string skill19 {
            get {
                return ResourceManager.GetString("skill19", resourceCulture);
            }
        }
        
        internal static string skill190 {
            get {
                return ResourceManager.GetString("skill190", resourceCulture);
            }
        }
        
        internal static string skill191 {
            get {
                return ResourceManager.GetString("skill191", resourceCulture);
            }
        }
        
        internal static string skill192 {
            get {
                return ResourceManager.GetString("skill192", resourceCulture);
            }
        }
        
        internal static string skill193 {
            get {
                return ResourceManager.GetString("skill193", resourceCulture);
            }
        }
        
        internal static string skill194 {
            get {
                return ResourceManager.GetString("skill194", resourceCulture);
            }
        }
        
        internal static string skill195 {
            get {
                return ResourceManager.GetString("skill195", resourceCulture);
            }
        }
        
        internal static string skill196 {
            get {
                return ResourceManager.GetString("skill196", resourceCulture);
            }
        }
        
        internal static string skill197 {
            get {
                return ResourceManager.GetString("skill197", resourceCulture);
            }
        }
        
        internal static string skill198 {
            get {
                return ResourceManager.GetString("skill198", resourceCulture);
            }
        }
        
        internal static string skill199 {
            get {
                return ResourceManager.GetString("skill199", resourceCulture);
            }
        }
        
        internal static string skill2 {
            get {
                return ResourceManager.GetString("skill2", resourceCulture);
            }
        }
        
        internal static string skill20 {
            get {
                return ResourceManager.GetString("skill20", resourceCulture);
            }
        }
        
        internal static string skill200 {
            get {
                return ResourceManager.GetString("skill200", resourceCulture);
            }
        }
        
        internal static string skill201 {
            get {
                return ResourceManager.GetString("skill201", resourceCulture);
            }
        }
        
        internal static string skill202 {
            get {
                return ResourceManager.GetString("skill202", resourceCulture);
            }
        }
        
        internal static string skill203 {
            get {
                return ResourceManager.GetString("skill203", resourceCulture);
            }
        }
        
        internal static string skill204 {
            get {
                return ResourceManager.GetString("skill204", resourceCulture);
            }
        }
        
        internal static string skill205 {
            get {
                return ResourceManager.GetString("skill205", resourceCulture);
            }
        }
        
        internal static string skill21 {
            get {
                return ResourceManager.GetString("skill21", resourceCulture);
            }
        }
        
        internal static string skill22 {
            get {
                return ResourceManager.GetString("skill22", resourceCulture);
            }
        }
        
        internal static string skill23 {
            get {
                return ResourceManager.GetString("skill23", resourceCulture);
            }
        }
        
        internal static string skill24 {
            get {
                return ResourceManager.GetString("skill24", resourceCulture);
            }
        }
        
        internal static string skill25 {
            get {
                return ResourceManager.GetString("skill25", resourceCulture);
            }
        }
        
        internal static string skill26 {
            get {
                return ResourceManager.GetString("skill26", resourceCulture);
            }
        }
        
        internal static string skill27 {
            get {
                return ResourceManager.GetString("skill27", resourceCulture);
            }
        }
        
        internal static string skill28 {
            get {
                return ResourceManager.GetString("skill28", resourceCulture);
            }
        }
        
        internal static string skill29 {
            get {
                return ResourceManager.GetString("skill29", resourceCulture);
            }
        }
        
        internal static string skill3 {
            get {
                return ResourceManager.GetString("skill3", resourceCulture);
            }
        }
        
        internal static string skill30 {
            get {
                return ResourceManager.GetString("skill30", resourceCulture);
            }
        }
        
        internal static string skill31 {
            get {
                return ResourceManager.GetString("skill31", resourceCulture);
            }
        }
        
        internal static string skill32 {
            get {
                return ResourceManager.GetString("skill32", resourceCulture);
            }
        }
        
        internal static string skill33 {
            get {
                return ResourceManager.GetString("skill33", resourceCulture);
            }
        }
        
        internal static string skill34 {
            get {
                return ResourceManager.GetString("skill34", resourceCulture);
            }
        }
        
        internal static string skill35 {
            get {
                return ResourceManager.GetString("skill35", resourceCulture);
            }
        }
        
        internal static string skill36 {
            get {
                return ResourceManager.GetString("skill36", resourceCulture);
            }
        }
        
        internal static string skill37 {
            get {
                return ResourceManager.GetString("skill37", resourceCulture);
            }
        }
        
        internal static string skill38 {
            get {
                return ResourceManager.GetString("skill38", resourceCulture);
            }
        }
        
        internal static string skill39 {
            get {
                return ResourceManager.GetString("skill39", resourceCulture);
            }
        }
        
        internal static string skill4 {
            get {
                return ResourceManager.GetString("skill4", resourceCulture);
            }
        }
        
        internal static string skill40 {
            get {
                return ResourceManager.GetString("skill40", resourceCulture);
            }
        }
        
        internal static string skill41 {
            get {
                return ResourceManager.GetString("skill41", resourceCulture);
            }
        }
        
        internal static string skill42 {
            get {
                return ResourceManager.GetString("skill42", resourceCulture);
            }
        }
        
        internal static string skill43 {
            get {
                return ResourceManager.GetString("skill43", resourceCulture);
            }
        }
        
        internal static string skill44 {
            get {
                return ResourceManager.GetString("skill44", resourceCulture);
            }
        }
        
        internal static string skill45 {
            get {
                return ResourceManager.GetString("skill45", resourceCulture);
            }
        }
        
        internal static string skill46 {
            get {
                return ResourceManager.GetString("skill46", resourceCulture);
            }
        }
        
        internal static string skill47 {
            get {
                return ResourceManager.GetString("skill47", resourceCulture);
            }
        }
        
        internal static string skill48 {
            get {
                return ResourceManager.GetString("skill48", resourceCulture);
            }
        }
        
        internal static string skill49 {
            get {
                return ResourceManager.GetString("skill49", resourceCulture);
            }
        }
        
        internal static string skill5 {
            get {
                return ResourceManager.GetString("skill5", resourceCulture);
            }
        }
        
        internal static string skill50 {
            get {
                return ResourceManager.GetString("skill50", resourceCulture);
            }
        }
        
        internal static string skill51 {
            get {
                return ResourceManager.GetString("skill51", resourceCulture);
            }
        }
        
        internal static string skill52 {
            get {
                return ResourceManager.GetString("skill52", resourceCulture);
            }
        }
        
        internal static string skill53 {
            get {
                return ResourceManager.GetString("skill53", resourceCulture);
            }
        }
        
        internal static string skill54 {
            get {
                return ResourceManager.GetString("skill54", resourceCulture);
            }
        }
        
        internal static string skill55 {
            get {
                return ResourceManager.GetString("skill55", resourceCulture);
            }
        }
        
        internal static string skill56 {
            get {
                return ResourceManager.GetString("skill56", resourceCulture);
            }
        }
        
        internal static string skill57 {
            get {
                return ResourceManager.GetString("skill57", resourceCulture);
            }
        }
        
        internal static string skill58 {
            get {
                return ResourceManager.GetString("skill58", resourceCulture);
            }
        }
        
        internal static string skill59 {
            get {
                return ResourceManager.GetString("skill59", resourceCulture);
            }
        }
        
        internal static string skill6 {
            get {
                return ResourceManager.GetString("skill6", resourceCulture);
            }
        }
        
        internal static string skill60 {
            get {
                return ResourceManager.GetString("skill60", resourceCulture);
            }
        }
        
        internal static string skill61 {
            get {
                return ResourceManager.GetString("skill61", resourceCulture);
            }
        }
        
        internal static string skill62 {
            get {
                return ResourceManager.GetString("skill62", resourceCulture);
            }
        }
        
        internal static string skill63 {
            get {
                return ResourceManager.GetString("skill63", resourceCulture);
            }
        }
        
        internal static string skill64 {
            get {
                return ResourceManager.GetString("skill64", resourceCulture);
            }
        }
        
        internal static string skill65 {
            get {
                return ResourceManager.GetString("skill65", resourceCulture);
            }
        }
        
        internal static string skill66 {
            get {
                return ResourceManager.GetString("skill66", resourceCulture);
            }
        }
        
        internal static string skill67 {
            get {
                return ResourceManager.GetString("skill67", resourceCulture);
            }
        }
        
        internal static string skill68 {
            get {
                return ResourceManager.GetString("skill68", resourceCulture);
            }
        }
        
        internal static string skill69 {
            get {
                return ResourceManager.GetString("skill69", resourceCulture);
            }
        }
        
        internal static string skill7 {
            get {
                return ResourceManager.GetString("skill7", resourceCulture);
            }
        }
        
        internal static string skill70 {
            get {
                return ResourceManager.GetString("skill70", resourceCulture);
            }
        }
        
        internal static string skill71 {
            get {
                return ResourceManager.GetString("skill71", resourceCulture);
            }
        }
        
        internal static string skill72 {
            get {
                return ResourceManager.GetString("skill72", resourceCulture);
            }
        }
        
        internal static string skill73 {
            get {
                return ResourceManager.GetString("skill73", resourceCulture);
            }
        }
        
        internal static string skill74 {
            get {
                return ResourceManager.GetString("skill74", resourceCulture);
            }
        }
        
        internal static string skill75 {
            get {
                return ResourceManager.GetString("skill75", resourceCulture);
            }
        }
        
        internal static string skill76 {
            get {
                return ResourceManager.GetString("skill76", resourceCulture);
            }
        }
        
        internal static string skill77 {
            get {
                return ResourceManager.GetString("skill77", resourceCulture);
            }
        }
        
        internal static string skill78 {
            get {
                return ResourceManager.GetString("skill78", resourceCulture);
            }
        }
        
        internal static string skill79 {
            get {
                return ResourceManager.GetString("skill79", resourceCulture);
            }
        }
        
        internal static string skill8 {
            get {
                return ResourceManager.GetString("skill8", resourceCulture);
            }
        }
        
        internal static string skill80 {
            get {
                return ResourceManager.GetString("skill80", resourceCulture);
            }
        }
        
        internal static string skill81 {
            get {
                return ResourceManager.GetString("skill81", resourceCulture);
            }
        }
        
        internal static string skill82 {
            get {
                return ResourceManager.GetString("skill82", resourceCulture);
            }
        }
        
        internal static string skill83 {
            get {
                return ResourceManager.GetString("skill83", resourceCulture);
            }
        }
        
        internal static string skill84 {
            get {
                return ResourceManager.GetString("skill84", resourceCulture);
            }
        }
        
        internal static string skill85 {
            get {
                return ResourceManager.GetString("skill85", resourceCulture);
            }
        }
        
        internal static string skill86 {
            get {
                return ResourceManager.GetString("skill86", resourceCulture);
            }
        }
        
        internal static string skill87 {
            get {
                return ResourceManager.GetString("skill87", resourceCulture);
            }
        }
        
        internal static string skill88 {
            get {
                return ResourceManager.GetString("skill88", resourceCulture);
            }
        }
        
        internal static string skill89 {
            get {
                return ResourceManager.GetString("skill89", resourceCulture);
            }
        }
        
        internal static string skill9 {
            get {
                return ResourceManager.GetString("skill9", resourceCulture);
            }
        }
        
        internal static string skill90 {
            get {
                return ResourceManager.GetString("skill90", resourceCulture);
            }
        }
        
        internal static string skill91 {
            get {
                return ResourceManager.GetString("skill91", resourceCulture);
            }
        }
        
        internal static string skill92 {
            get {
                return ResourceManager.GetString("skill92", resourceCulture);
            }
        }
        
        internal static string skill93 {
            get {
                return ResourceManager.GetString("skill93", resourceCulture);
            }
        }
        
        internal static string skill94 {
            get {
                return ResourceManager.GetString("skill94", resourceCulture);
            }
        }
        
        internal static string skill95 {
            get {
                return ResourceManager.GetString("skill95", resourceCulture);
            }
        }
        
        internal static string skill96 {
            get {
                return ResourceManager.GetString("skill96", resourceCulture);
            }
        }
        
        internal static string skill97 {
            get {
                return ResourceManager.GetString("skill97", resourceCulture);
            }
        }
        
        internal static string skill98 {
            get {
                return ResourceManager.GetString("skill98", resourceCulture);
            }
        }
        
        internal static string skill99 {
            get {
                return ResourceManager.GetString("skill99", resourceCulture);
            }
        }
    }
}
