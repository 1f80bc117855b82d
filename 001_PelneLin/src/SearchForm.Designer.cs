namespace PelneLin
{
	public partial class SearchForm : UserControlWithSensibleFont
	{
	}
}
