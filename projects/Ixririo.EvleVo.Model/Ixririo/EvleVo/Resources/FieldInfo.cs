namespace Ixririo.EvleVo.Resources {
    
    /// <summary>
    ///   字段显示名称的强类型资源类（FieldInfoAttribute 以 "Resource:" 前缀引用）。
    /// </summary>
    public class FieldInfo {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal FieldInfo() {
        }
        
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    // Created lazily on first access. The base name must match the embedded
                    // resources name, or every lookup throws MissingManifestResourceException.
                    resourceMan = new global::System.Resources.ResourceManager("Ixririo.EvleVo.Resources.FieldInfo", typeof(FieldInfo).Assembly);
                }
                return resourceMan;
            }
        }
    }
}
