// The voice of a dialog line (UIDialogs plays it when it has a clip).
public partial class DialogData
{
    public AudioPrefab audioPrefab = new AudioPrefab();
}
