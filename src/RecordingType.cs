namespace Rensato.Caldavio.Ui.Controls
{
    /// <summary>
    /// Cause of a recording; Continuous is the unlisted type that TimeLineItem draws green.
    /// </summary>
    public enum RecordingType
    {
        Continuous,
        Manual,
        Motion,
        Sensor,
        Audio,
        VideoAnalysis,
        VideoLoss
    }
}
