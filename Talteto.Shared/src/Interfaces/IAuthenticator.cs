/*
 * Authenticates against an authority and resource through the ADAL library and returns its
 * AuthenticationResult. silent defaults to true and username to null.
 */
using Microsoft.IdentityModel.Clients.ActiveDirectory;
using System.Threading.Tasks;

namespace Talteto.Shared.Interfaces
{
	public interface IAuthenticator
	{
		Task<AuthenticationResult> Authenticate(string authority, string resource, string clientId, string returnUri, bool silent = true, string username = null);
	}
}
