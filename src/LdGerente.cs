/*
 * Keeps one manager record of ldp_ld_gerente (numeric code, name, e-mail, UserAd and an active
 * flag) in properties, and inserts, updates or deletes it through DbAcesso. Localizar and Pesquisa
 * store their result in a DataSet that Validar reads, which lets Modificar run only after a lookup
 * returned a row. IncluiDados turns one fixed-width import line into a delete, or into a lookup
 * followed by an insert or update, depending on the operation letter and whether the code already
 * exists. Failures return false (Pesquisa returns null) and leave prefixed messages in Erro.
 */
using System;
using System.Collections;
using System.Data;
using dba;

namespace Tabelas
{
    public class LdGerente
    {
        private string Sql = "";
        private DbAcesso dbAcess = new DbAcesso();
        /// <summary>
        /// Filled by Localizar or Pesquisa; Validar("mod") needs it to hold a table with a row, and
        /// CarregaAtributos reads its first row.
        /// </summary>
        private DataSet DsLdGerente = new DataSet();
        private ArrayList Erros = new ArrayList();
        private Util.Funcoes Funcoes = new Util.Funcoes();

        /// <summary>
        /// The duplicate query in Validar runs first, so an existing CodGerente stops here with
        /// "LdGerente ja cadastrado" before any INSERT.
        /// </summary>
        public bool Incluir(string Banco)
        {
            Erros.Clear();
            if (Validar("add", Banco) == false)
            {
                return false;
            }

            Sql = "INSERT INTO ldp_ld_gerente (CodGerente, NomeGerente, EmailGerente,UserAd,Ativo)" +
                  "      VALUES                 (@CodGerente,@NomeGerente,@EmailGerente,@UserAd,@Ativo) ";
            dbAcess.addParam("@CodGerente", CodGerente);
            dbAcess.addParam("@NomeGerente", NomeGerente);
            dbAcess.addParam("@EmailGerente", EmailGerente);
            dbAcess.addParam("@UserAd", UserAd);
            // Convert.ToString writes the flag as "True" or "False"; CarregaAtributos reads it
            // back with Convert.ToBoolean, which accepts those strings as well as a boolean column
            // value.
            dbAcess.addParam("@Ativo", Convert.ToString(Ativo));
            dbAcess.execQueryUpdate(Sql, Banco);

            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("LdGerente.Incluir: " + dbAcess.Erros[0]);
                return false;
            }
            return true;
        }// incluir

        /// <summary>
        /// Requires a prior lookup on this instance that found a row; every column except the code
        /// is rewritten, so after Localizar the properties hold the stored values unless the caller
        /// changed them.
        /// </summary>
        public bool Modificar(string Banco)
        {
            Erros.Clear();
            if (Validar("mod", Banco) == false)
            {
                return false;
            }
            Sql = "UPDATE ldp_ld_gerente SET NomeGerente=@NomeGerente,EmailGerente=@EmailGerente,UserAd=@UserAd,Ativo=@Ativo " +
                  " WHERE CodGerente=@CodGerente ";
            dbAcess.addParam("@CodGerente", CodGerente);
            dbAcess.addParam("@NomeGerente", NomeGerente);
            dbAcess.addParam("@EmailGerente", EmailGerente);
            dbAcess.addParam("@UserAd", UserAd);
            dbAcess.addParam("@Ativo", Convert.ToString(Ativo));
            dbAcess.execQueryUpdate(Sql, Banco);

            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("LdGerente.Modificar: " + dbAcess.Erros[0]);
                return false;
            }
            return true;
        }// Modificar

        /// <summary>
        /// Validar has no checks for "del", so this deletes by the current CodGerente; a code with
        /// no row returns true unless DbAcesso reports an error.
        /// </summary>
        public bool Excluir(string Banco)
        {
            Erros.Clear();
            if (Validar("del", Banco) == false)
            {
                return false;
            }

            Sql = " DELETE FROM ldp_ld_gerente " +
                  " WHERE CodGerente=@CodGerente ";
            dbAcess.addParam("@CodGerente", CodGerente);
            dbAcess.execQueryUpdate(Sql, Banco);

            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("LdGerente.Excluir: " + dbAcess.Erros[0]);
                return false;
            }
            return true;
        }// Excluir

        /// <summary>
        /// "mod" checks the cached lookup, "add" queries for the code, and any other status, such
        /// as "del", passes unchecked.
        /// </summary>
        private bool Validar(string Status, string Banco)
        {
            Erros.Clear();
            if (Status == "mod")
            {
                if (DsLdGerente.Tables.Count == 0)
                {
                    Erros.Add("LdGerente.Validar: O Metodo Localizar deve ser executado antes do Modificar");
                    return false;
                }
                if (DsLdGerente.Tables[0].Rows.Count == 0)
                {
                    Erros.Add("LdGerente.Validar: LdGerente nao encontrado");
                    return false;
                }
            }
            if (Status == "add")
            {
                DataSet ds = new DataSet();
                // CodGerente is an int, so it goes into the SQL unquoted: code 42 gives "WHERE
                // CodGerente=42".
                Sql =
                "SELECT CodGerente " +
                "  FROM ldp_ld_gerente " +
                " WHERE CodGerente=" + CodGerente + " ";
                ds = dbAcess.execSql(Sql, Banco);


                if (dbAcess.Erros.Count > 0)
                {
                    Erros.AddRange(dbAcess.Erros);
                    return false;
                }
                if (ds.Tables[0].Rows.Count > 0)
                {
                    Erros.Add("LdGerente.Validar: LdGerente ja cadastrado");
                    return false;
                }
            }
            return true;
        }//validar

        /// <summary>
        /// Takes the code as a string and quotes it with single quotes doubled, unlike Localizar,
        /// which uses the int property; the result replaces the cached DataSet but does not load
        /// the properties.
        /// </summary>
        public DataSet Pesquisa(string codGerente, string Banco)
        {
            Erros.Clear();
            Sql =
            "SELECT * " +
            "  FROM ldp_ld_gerente " +
            " WHERE CodGerente='" + codGerente.Replace("'", "''") + "' ";
            DsLdGerente = dbAcess.execSql(Sql, Banco);
            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("LdGerente.Pesquisar: " + dbAcess.Erros[0]);
                return null;
            }
            return DsLdGerente;
        }// Pesquisa

        /// <summary>
        /// Searches by the current CodGerente; on a found row CarregaAtributos replaces all five
        /// properties, and false means either a database error or no match.
        /// </summary>
        public bool Localizar(string Banco)
        {
            DsLdGerente = new DataSet();
            Erros.Clear();
            Sql =
            "SELECT * " +
            "  FROM ldp_ld_gerente " +
            " WHERE CodGerente=" + CodGerente + " ";
            DsLdGerente = dbAcess.execSql(Sql, Banco);

            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("LdGerente.Localizar: " + dbAcess.Erros[0]);
                return false;
            }
            if (CarregaAtributos() == false)
            {
                return false;
            }
            return true;
        }// Localizar

        /// <summary>
        /// Layout of Dados: 0-9 code, 10-69 name, 70-129 e-mail, 130-189 UserAd, 190 active flag,
        /// so an insert or update line needs at least 191 characters.
        /// </summary>
        public bool IncluiDados(DataRow drDados, string Banco)
        {
            bool existe = false;

            // The manager code is the first 10 chars of Dados and is read before the delete check,
            // so a "D" line needs only this field. A shorter line is reported in Erro.
            try
            {
                CodGerente = Funcoes.getInt(drDados["Dados"].ToString().Substring(0, 10));
            }
            catch (Exception e)
            {
                Erro.Clear();
                Erro.Add("LdGerente.IncluiDados: " + e.Message.ToString());
                return false;
            }

            // A delete needs only the code; the rest of the line is not read, however short.
            if (drDados["Operacao"].ToString() == "D")
            {
                if (Excluir(Banco) == false)
                {
                    return false;
                }
                return true;
            }

            // The lookup comes before the line fields are read because a found row overwrites
            // every property; reading afterwards makes the line's name, e-mail, UserAd and flag
            // the values sent to Modificar.
            if (Localizar(Banco))
            {
                existe = true;
            }
            try
            {
                NomeGerente = Funcoes.getString(drDados["Dados"].ToString().Substring(10, 60));
                EmailGerente = Funcoes.getString(drDados["Dados"].ToString().Substring(70, 60));
                UserAd = Funcoes.getString(drDados["Dados"].ToString().Substring(130, 60));

                // Only a value equal to "S" after Funcoes.getString sets Ativo; anything else
                // clears it, so the flag is always rewritten from the line.
                if (Funcoes.getString(drDados["Dados"].ToString().Substring(190, 1)).Equals("S"))
                {
                    Ativo = true;
                }
                else
                {
                    Ativo = false;
                }
            }
            catch (Exception e)
            {
                // Erro is not cleared here, so a not-found message from Localizar stays ahead of
                // the substring error.
                Erro.Add("LdGerente.IncluiDados: " + e.Message.ToString());
                return false;
            }

            // Any false Localizar, not found or a database error, leads to Incluir, whose own
            // duplicate query decides again.
            if (existe == false)
            {
                if (Incluir(Banco) == false)
                {
                    return false;
                }
            }
            else
            {
                if (Modificar(Banco) == false)
                {
                    return false;
                }
            }
            return true;
        }// IncluiDados

        /// <summary>
        /// New instances start active; IncluiDados and CarregaAtributos always overwrite it.
        /// </summary>
        private bool _ativo = true;
        public bool Ativo
        {
            get { return _ativo; }
            set { _ativo = value; }
        }

        private string _UserAd = "";
        public string UserAd
        {
            get { return _UserAd; }
            set { _UserAd = value; }
        }

        private int _CodGerente = 0;
        public int CodGerente
        {
            get { return _CodGerente; }
            set { _CodGerente = value; }
        }
        private string _NomeGerente = "";
        public string NomeGerente
        {
            get { return _NomeGerente; }
            set { _NomeGerente = value; }
        }
        private string _EmailGerente = "";
        public string EmailGerente
        {
            get { return _EmailGerente; }
            set { _EmailGerente = value; }
        }

        /// <summary>
        /// Returns the same list instance; setting it redirects later messages into the caller's
        /// list.
        /// </summary>
        public ArrayList Erro
        {
            get { return Erros; }
            set { Erros = value; }
        }
        /// <summary>
        /// Reads only the first row. A conversion error, for example a DBNull Ativo that
        /// Convert.ToBoolean rejects, is caught and returned as false, but properties assigned
        /// before it keep their new values.
        /// </summary>
        private bool CarregaAtributos()
        {
            if (DsLdGerente.Tables.Count == 0)
            {
                Erros.Add("LdGerente.CarregaAtributos: Nenhum registro foi encontrado");
                return false;
            }
            if (DsLdGerente.Tables[0].Rows.Count == 0)
            {
                Erros.Add("LdGerente.CarregaAtributos: Nenhum registro foi encontrado");
                return false;
            }
            try
            {
                CodGerente = Funcoes.getInt(DsLdGerente.Tables[0].Rows[0]["CodGerente"]);
                NomeGerente = Funcoes.getString(DsLdGerente.Tables[0].Rows[0]["NomeGerente"]);
                EmailGerente = Funcoes.getString(DsLdGerente.Tables[0].Rows[0]["EmailGerente"]);
                UserAd = Funcoes.getString(DsLdGerente.Tables[0].Rows[0]["UserAd"]);
                Ativo = Convert.ToBoolean(DsLdGerente.Tables[0].Rows[0]["Ativo"]);
            }
            catch (Exception e)
            {
                Erros.Add("LdGerente.CarregaAtributos: " + e.Message);
                return false;
            }
            return true;
        }

    } // LdGerente
}// Tabelas
