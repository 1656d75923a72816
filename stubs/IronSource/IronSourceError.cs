// Stand-in for the IronSource ads SDK IronSourceError: an error with its description.
public class IronSourceError
{
	string description;

	public IronSourceError(string description) { this.description = description; }

	public string getDescription() { return description; }
}
