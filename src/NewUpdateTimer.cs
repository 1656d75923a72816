/// <summary>
/// The same timer as UpdateTimer under the name some objects use: calls a method by name on this
/// object after a wait.
/// </summary>
public class NewUpdateTimer : UpdateTimer {
}
