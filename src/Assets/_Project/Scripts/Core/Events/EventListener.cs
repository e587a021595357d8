//Marker for the objects that listen to Eve's events: Eve keeps their handlers by it
public interface EventListener
{
}
