/*
 * Reads the list of companies from a NAV web service, marks as active the one whose name matches
 * the last segment of the current channel address, and switches the channel to another company.
 * GetCompanyList calls GetSelectedCompany once per entry. GetPaternt fetches the whole list again
 * and matches on NavBaseAddress, so all three depend on the address held by Channel.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.ServiceModel;
using System.Security.Principal;
using System.Collections.Generic;
using System.Diagnostics;

using Ralberel.Zalsalor.Repository.SendTo.Core.Properties;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.LegalOfficeFunctions;


using Ralberel.Zalsalor.Repository.Diagnostics;
using System.Windows.Forms;
using Launch = System.Diagnostics;
using Ralberel.Zalsalor.Repository.SendTo.Core.Exceptions;


namespace Ralberel.Zalsalor.Repository.SendTo.Core.Services
{
    public static class CompanyService
    {
        public static Collection<DynamicsCompany> GetCompanyList()
        {
            Collection<DynamicsCompany> result = new Collection<DynamicsCompany>();
            try
            {
                // The request carries an empty Companies object for the service to fill.
                GetCompaniesList_Result retval = Channel<LegalOfficeFunctions_Port>.Use(x => x.GetCompaniesList(new GetCompaniesList() { companyListXMLPort = new NAVSvcClient.LegalOfficeFunctions.Companies() }));
                // Each field below takes element zero of an array; an empty array makes the loop
                // stop, and the outer catch then returns the companies added so far.
                for (int i = 0; i < retval.companyListXMLPort.TempCompany.Length; i++)
                {
                    DynamicsCompany comp = new DynamicsCompany();
                    comp.BaseAddress = retval.companyListXMLPort.TempCompany[i].BaseAddress[0];
                    comp.CompanyName = retval.companyListXMLPort.TempCompany[i].Name;
                    comp.NavBaseAddress = retval.companyListXMLPort.TempCompany[i].NavBaseAddress[0];
                    comp.NavSpn = retval.companyListXMLPort.TempCompany[i].NavSpn[0];
                    comp.MatterMask = retval.companyListXMLPort.TempCompany[i].MatterMask[0];
                    // True only when the first NTLM value renders as the text 1.
                    comp.NTLM = (retval.companyListXMLPort.TempCompany[i].NTLM[0].ToString() == @"1");
                    comp.Spn = retval.companyListXMLPort.TempCompany[i].Spn[0];
                    // The selected name is an escaped URL segment, so it is unescaped before
                    // comparing, turning Company%20One into Company One.
                    comp.IsActive = retval.companyListXMLPort.TempCompany[i].Name == Uri.UnescapeDataString(GetSelectedCompany());
                    result.Add(comp);
                }
            }
            catch (Exception ex)
            {
                Log.Error(@"Exception when getin Company List from Dynamics NAV");
                Log.Error(ex);
            }
            Log.Debug(String.Format(@"returning a list of companies... added {0} companies", result.Count));
            return result;
        }

        public static void ChangeCompany(DynamicsCompany company)
        {
            // Passes every address, SPN, NTLM and mask setting of the chosen company to Channel in
            // one call.
            Channel.ChangeBaseAddress(company.NavBaseAddress, company.BaseAddress, company.Spn, company.NavSpn, company.NTLM, company.MatterMask);
        }

        public static string GetSelectedCompany()
        {
            string result = "";

            try
            {
                // A null address leaves the result empty, so no company in the list matches as
                // active.
                if (Channel.m_NavBaseAddress != null)
                {
                    string[] s = Channel.m_NavBaseAddress.Split('/');
                    result = s.Where(p => p != string.Empty).Last();

                }
            }
            catch (Exception ex)
            {
                Log.Error(@"Exception when getting selected company");
                Log.Error(ex);
                // Any failure is rethrown as a configuration exception that names NavBaseAddress
                // and asks for the configuration editor to be shown.
                throw new RalberelInvalidConfigurationException("Dynamics NAV Web Service Address Missing"){ MissingProperties = {"NavBaseAddress"}, ShowConfigurationEditor=true };
            }
            return result;
        }

        public static string GetPaternt()
        {
            string retval = string.Empty;
            try
            {
                    Collection<DynamicsCompany> result = CompanyService.GetCompanyList();
                    // First throws when no company has the current NAV base address; the catch
                    // then logs, and the method returns an empty string.
                    return result.First(p => p.NavBaseAddress == Channel.m_NavBaseAddress).MatterMask;

            }
            catch (Exception ex)
            {
                Log.Error("Exception in CompanyService.Cs");
                Log.Error(ex);
            }
            return retval;
        }
    }


    public class DynamicsCompanyList : List<DynamicsCompany>
    {
        
    }

    /// <summary>
    /// Holds one company's connection settings as read from the service; CompanyView also rewrites
    /// IsActive when the user picks a row.
    /// </summary>
    public class DynamicsCompany{

        public string BaseAddress { get; set; }
        public string CompanyName { get; set; }
        public string NavBaseAddress { get; set; }
        public string NavSpn { get; set; }
        public bool NTLM { get; set; }
        public string Spn { get; set; }
        public bool IsActive { get; set; }
        public string MatterMask { get; set; }

    }
}
