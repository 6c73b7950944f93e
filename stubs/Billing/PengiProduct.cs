// Stand-in for the store billing's product record (a catalogue entry of the app stores): not the real thing; the entries come from Resources/Data/BillingProducts.json and the prices are fixed strings, no store is asked.
public class PengiProduct {
	public string code;
	public bool is_active;
	public int amount;
	public string price_symbol;
	public string price_value;

	public string GetLocalizedPrice() {
		return GetLocalizedPriceSymbol() + GetLocalizedPriceValue();
	}

	public string GetLocalizedPriceSymbol() {
		return price_symbol ?? string.Empty;
	}

	public string GetLocalizedPriceValue() {
		return price_value ?? string.Empty;
	}
}
