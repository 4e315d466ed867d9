namespace DIAView.Common.BusyWindow.Enum
{
    /// <summary>
    /// The animations a busy indicator can show.
    /// </summary>
    public enum AnimationTypes
    {
        A8,
        Arrows,
        Ball,
        BouncingBalls,
        Box1,
        Circle1,
        CircleAndDots,
        Cogs,
        DiaView,
        DoubleBounce,
        DoubleRingAnimation,
        MoveArchimedeanSpiralUp,
        Pulse,
        Snake3Circles,
        StyleThree,
        SwatchWipe,
        UpDown_Circles_Slide,
        Windmill
    }
}
