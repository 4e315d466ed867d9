namespace DIAView.Common.Script
{
    /// <summary>
    /// Who sees a member marked <see cref="ScriptVisibleAttribute"/> in the script editor.
    /// </summary>
    public enum ScriptVisibleLevel
    {
        Public = 0,
        User = 1,
        Program = 2,
        Design = 3,
        Framework = 4,
        Developer = 5,
        Management = 6,
        Maintain = 7,
        Operator = 8,
        Basic = 9,
        Complex = 10,
        Bottom = 11,
        Outer = 12,
        OuterPlatformVisble = 13,
        InternalLevel = 14,
        PublicAndPrivate = 15,
        OnlyForDesigner = 16,
        ShouldWithUnderline = 17,
        SystemViewVisible = 18
    }
}
