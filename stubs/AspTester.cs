// Stand-in for the NUnitAsp library's tester types: frmMain only names them, so they have no members.
namespace NUnit.Extensions.Asp.AspTester
{
	public class ButtonTester {}
	public class CheckBoxTester {}
	public class DataGridTester {}
	public class DropDownListTester {}
	public class ImageButtonTester {}
	public class LabelTester {}
	public class LinkButtonTester {}
	public class ListBoxTester {}
	public class PanelTester {}
	public class RadioButtonTester {}
	public class TextBoxTester {}
	public class UserControlTester {}
	public class ValidationSummaryTester {}
}
