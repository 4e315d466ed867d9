namespace DIAView.Common.BusyWindow.Enum
{
    /// <summary>
    /// The animations a busy window can show.
    /// </summary>
    public enum AnimationTypes
    {
        DoubleBounce,
        Ball,
        StyleThree,
        Arrows,
        BouncingBalls,
        Box1,
        Circle1,
        CircleAndDots,
        Cogs,
        DoubleRingAnimation,
        MoveArchimedeanSpiralUp,
        Pulse,
        Snake3Circles,
        SwatchWipe,
        UpDown_Circles_Slide,
        Windmill
    }
}
