// Stand-in for the SHDocVw interop types of Internet Explorer's WebBrowser control, which
// neither Mono nor these machines have. Only the members that the report view uses.
namespace SHDocVw
{
	public enum tagREADYSTATE
	{
		READYSTATE_UNINITIALIZED = 0,
		READYSTATE_COMPLETE = 4
	}

	public enum OLECMDID
	{
		OLECMDID_PRINTPREVIEW = 7
	}

	public enum OLECMDEXECOPT
	{
		OLECMDEXECOPT_DODEFAULT = 0
	}
}
