// Stand-in for the GameAnalytics Unity SDK (headless): GA.API calls are accepted and nothing is sent.
public static class GA
{
	public static GA_API API { get; } = new GA_API();
}

public class GA_API
{
	public GA_Submit Submit { get; } = new GA_Submit();
	public GA_Design Design { get; } = new GA_Design();
	public GA_Business Business { get; } = new GA_Business();
}

public class GA_Submit
{
	public void SetupKeys(string gameKey, string secretKey) { }
}

public class GA_Design
{
	public void NewEvent(string eventName) { }
}

public class GA_Business
{
	public void NewEvent(string eventName, string currency, int amount) { }
}
