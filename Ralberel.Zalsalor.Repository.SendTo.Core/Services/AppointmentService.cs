using System;
using System.Collections.Generic;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Employees;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Services
{
	/// <summary>
	/// Books a follow-up on a matter in NAV's appointment page, for one of NAV's employees.
	/// </summary>
	public class AppointmentService
	{
		public void BookAppointment(string matterNo, DateTime date, string employee, string description)
		{
			var appointment = new NAVSvcClient.Appointment.Appointment
				{
					MatterNo = matterNo,
					Date = date.Date,
					DateSpecified = true,
					EmployeeNo = employee,
					Description = description
				};
			Channel<Appointment_Port>.Use(channel => channel.Create(new NAVSvcClient.Appointment.Create(appointment)));
		}

		/// <summary>
		/// The employees an appointment can be booked for; they are the same for every matter.
		/// </summary>
		public IEnumerable<Employee> GetEmployees(string matterId)
		{
			return new EmployeeService().GetEmployees() ?? new Employee[0];
		}
	}
}
