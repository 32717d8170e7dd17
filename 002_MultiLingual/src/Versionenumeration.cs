namespace MultiLingual
{
    /// <summary>
    /// Values are numbered from 0 in declaration order, so inserting or reordering entries changes
    /// the integer behind any stored value.
    /// </summary>
    public enum Versionenumeration
    {
        /// <summary>
        /// 中文official版本
        /// </summary>
        OfficialVersionzh,
        /// <summary>
        /// 英文official版本
        /// </summary>
        OfficialVersionen,
        /// <summary>
        /// 中文test版本
        /// </summary>
        TestVersionzh,
        /// <summary>
        /// 英文test版本
        /// </summary>
        TestVersionen,
        /// <summary>
        /// OSCAR版本
        /// </summary>
        OSCARVersion,
        /// <summary>
        /// EMark版本
        /// </summary>
        EMarkVersion,
        /// <summary>
        /// LabelDesigner版本
        /// </summary>
        LabelDesignerVersion,
    }
}
