/*
 * An admin account row that AdminController.login checks field by field; these attributes only
 * affect model validation, and that login reads the request directly instead.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;
using System.Web;

namespace Anime.Models
{
    public class admins
    {
        /// <summary>
        /// The string key passed to admins.Find.
        /// </summary>
        public string Id { get; set; }

        [Required(ErrorMessage = "Please Enter user name ")]
        [StringLength(20)]
        public string name { get; set; }
        [Required(ErrorMessage = "Please Enter Email ")]
        [DataType(DataType.EmailAddress)]
        public string email { get; set; }
        [Required(ErrorMessage = "Please Enter Password ")]
        [Range(8, 20)]
        public string password { get; set; }

    }
}
