/*
 * A SOAP web service that returns a login result as text for a username and password, then checks
 * a supplied token against the caller's host address and returns a fixed one-entry catalog of
 * application functions, each naming an assembly location and a type within it.
 */
using System;
using System.Web;
using System.Web.Services;
using TalleTo.EnterpriseDev.EnterpriseCoordinator;


/// <summary>
/// Enterprise coordinator
/// </summary>
[WebService(Namespace="http://www.talleto.cn/EnterpriseDev")]
[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
public class Coordinator : System.Web.Services.WebService
{
	public Coordinator()
	{
	}

	[WebMethod]
	public string Authenticate(string username,string password)
	{
		// The result is returned as text; GetFunctionalityCatalog later parses its token argument
		// as a Guid.
		return new AuthenticateService().Authenticate(username, password).ToString();
	}

	[WebMethod]
	public AppFunctionality[] GetFunctionalityCatalog(string token)
	{
		// A token string that is not in Guid format makes the Guid constructor throw before
		// validation runs.
		new AuthenticateService().ValidateLoginToken(new Guid(token), Context.Request.UserHostAddress);

		AppFunctionality[] funcs = new AppFunctionality[1];
		funcs[0] = new AppFunctionality();
		funcs[0].Name = "View Order";
		funcs[0].MenuText = "View Order";
		funcs[0].ToolbarIconUrl = "";
		funcs[0].TooltipText = "查看订单信息";
		// This and TypeName pair an assembly's URL with the full name of a type inside it.
		funcs[0].AssemblyUrl = "http://localhost/EnterpriseAssembly/TalleTo.EnterpriseDev.NorthwindControls.dll";
		funcs[0].TypeName    = "TalleTo.EnterpriseDev.NorthwindControls.ViewOrderControl";
		return funcs;
	}


}

namespace TalleTo.EnterpriseDev.EnterpriseCoordinator
{
	public class AppFunctionality
	{
		/// <summary>
		/// 功能名称
		/// </summary>
		public string Name;
		/// <summary>
		/// 功能菜单的显示文本
		/// </summary>
		public string MenuText;
		/// <summary>
		/// 功能工具栏图标的Url
		/// </summary>
		public string ToolbarIconUrl;

		/// <summary>
		/// 工具提示文本
		/// </summary>
		public string TooltipText;
		public string AssemblyUrl;
		public string TypeName;
	}
}
