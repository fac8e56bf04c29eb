/*
 * Reads employees over a WCF channel with one ReadMultiple request and returns the result array.
 * Any exception from the call is logged and swallowed, so a failure reaches the caller as a null
 * result rather than an error.
 */
using System;
using System.Collections.Generic;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Employees;
using Ralberel.Zalsalor.Repository.Diagnostics;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Services
{
    public class EmployeeService
    {
        /// <summary>
        /// Gets the available employees
        /// </summary>
        /// <returns>A collections of employees</returns>
        public IEnumerable<Employee> GetEmployees()
        {
            //try WCF-› access info on employees
            Employee[] employees = null;

            // Both catch blocks only log, so any failure, an unreachable endpoint included, leaves
            // employees null.
            try
            {
                employees = Channel<Employee_Port>.Use(channel =>
                                                            {
                                                                // An empty Employee_Filter array puts no filter
                                                                // criteria into the request.
                                                                ReadMultiple request = new ReadMultiple(new Employee_Filter[] { }, "", 1000);
                                                                ReadMultiple_Result result = channel.ReadMultiple(request);
                                                                return result.ReadMultiple_Result1;
                                                            });
            }
            catch (System.ServiceModel.EndpointNotFoundException exception)
            {
                Log.Error(exception);
            }
            catch (Exception exception)
            {
                Log.Error(exception);
            }

            // This is null when the call threw, so callers must check it before enumerating.
            return employees;
        }
    }
}
