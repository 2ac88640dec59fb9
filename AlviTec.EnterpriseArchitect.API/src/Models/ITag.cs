/*
 * Contract for a named tag carrying a value, notes, numeric id and Guid.
 */
using System;

namespace AlviTec.EnterpriseArchitect.API.Models
{
    public interface ITag
    {
        int Id { get; set; }
        string Name { get; set; }
        string Value { get; set; }
        string Notes { get; set; }
        Guid Guid { get; set; }
    }
}
