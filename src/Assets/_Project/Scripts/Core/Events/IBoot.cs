/// <summary>
/// Contract for a service that BootManager starts and times out.
/// </summary>
public interface IBoot
{
    System.Action OnBootComplete { get; set; }

    float InitTimoutTime { get; }

    void Init(GameManager gameManager);

    void BootComplete();

    void HandleLateInitilising();
}
