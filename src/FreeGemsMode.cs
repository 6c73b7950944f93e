public enum FreeGemsMode
{
	OfferWall,
	Dialog,
	Default = OfferWall
}
