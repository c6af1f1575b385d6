/// <summary>
/// One gold pack of the gold store: the billing product's name and its Buy button.
/// </summary>
[System.Serializable]
public class GoldBase
{
	public string Name;
	public dfButton BuyBtn;
}
