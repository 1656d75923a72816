// Stand-in for the IronSource ads SDK IronSourcePlacement: the placement of a rewarded video.
public class IronSourcePlacement
{
	public string placementName;
}
