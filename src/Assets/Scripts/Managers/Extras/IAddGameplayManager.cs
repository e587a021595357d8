//Scene objects that ExtrasManager hands the GamePlayManager to
public interface IAddGameplayManager
{
    void Init(GamePlayManager gameplayManager);
}
