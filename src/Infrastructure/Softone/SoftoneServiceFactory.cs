/*
 * Creates a new SoftoneService around a freshly created SoftoneLib on every call. It either logs
 * in with the given credentials, company, branch and date, or uses the factory's defaults. The
 * caller owns the returned service, and disposing it disposes that library.
 */
using Infrastructure.Softone.Interface;
using System;

namespace Infrastructure.Softone
{
    public class SoftoneServiceFactory : ISoftoneServiceFactory
    {
        private readonly SoftoneLibFactory SoftoneLibFactory;
        public SoftoneServiceFactory(SoftoneLibFactory SoftoneLibFactory)
        {
            this.SoftoneLibFactory = SoftoneLibFactory;
        }
        public ISoftoneService Create(string username, string password, int codeCompany, int codeBranch, DateTime date)
        {
            // The arguments are passed to SoftoneLibFactory unchanged; this method adds no checks.
            return new SoftoneService(SoftoneLibFactory.Create(username, password, codeCompany, codeBranch, date));
        }
        public ISoftoneService CreateDefault()
        {
            return new SoftoneService(SoftoneLibFactory.CreateDefault());
        }
    }
}
