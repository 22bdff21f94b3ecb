/*
 * Holds one baseline assignment record as plain public fields, with no methods, constructor or
 * checks. Every field keeps its type's default (false, 0, null, DateTime.MinValue) until a caller
 * assigns it.
 */
using System;

using Microsoft.ConfigurationManagement.ManagementProvider;
using Microsoft.ConfigurationManagement.ManagementProvider.WqlQueryEngine;

namespace secRMMSCCM2012ConsoleExtension
{
    //https://msdn.microsoft.com/en-us/library/cc143720.aspx
    //SMS_BaselineAssignment Server WMI class    
    //Creates an assignment of a Configuration Baseline to a collection. 
    public class SMS_BaselineAssignment
    {
        public bool ApplyToSubTargets;
        public string AssignedCI_UniqueID;
        /// <summary>
        /// This array field defaults to null rather than to an empty array, so any reader must
        /// check it before iterating.
        /// </summary>
        public int[] AssignedCIs;
        public int AssignmentAction;
        public string AssignmentDescription;
        public int AssignmentID;
        public string AssignmentName;
        public int AssignmentType;
        public string AssignmentUniqueID;
        public bool ContainsExpiredUpdates;
        public DateTime CreationTime;
        public int DesiredConfigType;
        public bool DisableMomAlerts;
        /// <summary>
        /// The UInt32 fields cannot hold negative values, unlike the int fields beside them.
        /// Copying a signed value into one of them needs an explicit cast.
        /// </summary>
        public UInt32 DPLocality;
        public bool Enabled;
        public DateTime EnforcementDeadline;
        public bool EnforcementEnabled;
        public string EvaluationSchedule;
        public DateTime ExpirationTime;
        public DateTime LastModificationTime;
        public string LastModifiedBy;
        public UInt32 LocaleID;
        public bool LogComplianceToWinEvent;
        public int NonComplianceCriticality;
        public bool NotifyUser;
        public bool OverrideServiceWindows;
        public int ParentAssignmentID;
        public bool RaiseMomAlertsOnFailure;
        public UInt32 RandomizationMinutes;
        public bool RebootOutsideOfServiceWindows;
        public bool SendDetailedNonComplianceStatus;
        public string SourceSite;
        public DateTime StartTime;
        public UInt32 StateMessagePriority;
        public UInt32 SuppressReboot;
        public string TargetCollectionID;
        public bool UseGMTTimes;
        public bool WoLEnabled;
    };
}
