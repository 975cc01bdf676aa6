/*
 * Creates ISoftoneService instances, either with defaults or from explicit login data.
 */
using System;

namespace Infrastructure.Softone.Interface
{
    public interface ISoftoneServiceFactory
    {
        ISoftoneService CreateDefault();
        /// <summary>
        /// The caller owns the returned service and is responsible for disposing it.
        /// </summary>
        ISoftoneService Create(string username, string password, int codeCompany, int codeBranch, DateTime date);
    }
}
