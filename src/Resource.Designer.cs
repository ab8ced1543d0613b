namespace Autodesk.Civil3D.ExternalXMLEditor {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resource() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Autodesk.Civil3D.ExternalXMLEditor.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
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
        
        internal static System.Drawing.Bitmap Autodesk {
            get {
                object obj = ResourceManager.GetObject("Autodesk", resourceCulture);
                // A copy, so the image no longer depends on the stream it was read from.
                return new System.Drawing.Bitmap((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Folder {
            get {
                object obj = ResourceManager.GetObject("Folder", resourceCulture);
                // A copy, so the image no longer depends on the stream it was read from.
                return new System.Drawing.Bitmap((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Surface {
            get {
                object obj = ResourceManager.GetObject("Surface", resourceCulture);
                // A copy, so the image no longer depends on the stream it was read from.
                return new System.Drawing.Bitmap((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Alignment {
            get {
                object obj = ResourceManager.GetObject("Alignment", resourceCulture);
                // A copy, so the image no longer depends on the stream it was read from.
                return new System.Drawing.Bitmap((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap VAlignment {
            get {
                object obj = ResourceManager.GetObject("VAlignment", resourceCulture);
                // A copy, so the image no longer depends on the stream it was read from.
                return new System.Drawing.Bitmap((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PipeNetwork {
            get {
                object obj = ResourceManager.GetObject("PipeNetwork", resourceCulture);
                // A copy, so the image no longer depends on the stream it was read from.
                return new System.Drawing.Bitmap((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ViewFrameGroup {
            get {
                object obj = ResourceManager.GetObject("ViewFrameGroup", resourceCulture);
                // A copy, so the image no longer depends on the stream it was read from.
                return new System.Drawing.Bitmap((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap PressurePipeNetwork {
            get {
                object obj = ResourceManager.GetObject("PressurePipeNetwork", resourceCulture);
                // A copy, so the image no longer depends on the stream it was read from.
                return new System.Drawing.Bitmap((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Corridor {
            get {
                object obj = ResourceManager.GetObject("Corridor", resourceCulture);
                // A copy, so the image no longer depends on the stream it was read from.
                return new System.Drawing.Bitmap((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Pond {
            get {
                object obj = ResourceManager.GetObject("Pond", resourceCulture);
                // A copy, so the image no longer depends on the stream it was read from.
                return new System.Drawing.Bitmap((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use both.
        /// </summary>
        internal static string DataGridUseToMatch_Useboth {
            get {
                return ResourceManager.GetString("DataGridUseToMatch_Useboth", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use name.
        /// </summary>
        internal static string DataGridUseToMatch_UseName {
            get {
                return ResourceManager.GetString("DataGridUseToMatch_UseName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Use handle.
        /// </summary>
        internal static string DataGridUseToMatch_UseHandle {
            get {
                return ResourceManager.GetString("DataGridUseToMatch_UseHandle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Working Folder.
        /// </summary>
        internal static string TreeNodeRoot {
            get {
                return ResourceManager.GetString("TreeNodeRoot", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Surfaces.
        /// </summary>
        internal static string TreeNodeSurfaces {
            get {
                return ResourceManager.GetString("TreeNodeSurfaces", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Alignments.
        /// </summary>
        internal static string TreeNodeAlignments {
            get {
                return ResourceManager.GetString("TreeNodeAlignments", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Profiles.
        /// </summary>
        internal static string TreeNodeProfiles {
            get {
                return ResourceManager.GetString("TreeNodeProfiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ponds.
        /// </summary>
        internal static string TreeNodePonds {
            get {
                return ResourceManager.GetString("TreeNodePonds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pipe Networks.
        /// </summary>
        internal static string TreeNodePipeNetworks {
            get {
                return ResourceManager.GetString("TreeNodePipeNetworks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pressure Networks.
        /// </summary>
        internal static string TreeNodePressurePipeNetworks {
            get {
                return ResourceManager.GetString("TreeNodePressurePipeNetworks", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Corridors.
        /// </summary>
        internal static string TreeNodeCorridors {
            get {
                return ResourceManager.GetString("TreeNodeCorridors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to View Frame Groups.
        /// </summary>
        internal static string TreeNodeVFGroups {
            get {
                return ResourceManager.GetString("TreeNodeVFGroups", resourceCulture);
            }
        }
    }
}
