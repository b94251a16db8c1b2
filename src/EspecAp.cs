/*
 * Keeps one row of ldp_Espec_Ap, a species code and its description, in the CodEsp and Descricao
 * properties and writes it through DbAcesso. Localizar and Pesquisa fill a DataSet that Validar
 * later checks, so on one instance a lookup must come before Modificar. IncluiDados runs the whole
 * cycle from one fixed-width import line: it deletes on operation "D", and otherwise it looks the
 * code up and then inserts or updates. Failures return false (Pesquisa returns null) and leave
 * messages in Erro.
 */
using System;
using System.Collections;
using System.Data;
using dba;
namespace Tabelas
{
    public class EspecAp
    {
        private string Sql = "";
        private DbAcesso dbAcess = new DbAcesso();
        /// <summary>
        /// Last result of Localizar or Pesquisa; Validar("mod") reads it to tell whether a lookup
        /// ran and found a row, and CarregaAtributos copies its first row into the properties.
        /// </summary>
        private DataSet DsEspecAp = new DataSet();
        private ArrayList Erros = new ArrayList();
        private Util.Funcoes Funcoes = new Util.Funcoes();

        /// <summary>
        /// Validar runs the duplicate query first, so an existing CodEsp stops here with "Especie
        /// ja cadastrada" and no INSERT is sent.
        /// </summary>
        public bool Incluir(string Banco)
        {
            Erros.Clear();
            if (Validar("add", Banco) == false)
            {
                return false;
            }

            Sql = "INSERT INTO ldp_Espec_Ap (CodEsp,Descricao)" +
                  "      VALUES              (@CodEsp,@Descricao) ";
            dbAcess.addParam("@CodEsp", CodEsp);
            dbAcess.addParam("@Descricao", Descricao);
            dbAcess.execQueryUpdate(Sql, Banco);

            if (dbAcess.Erros.Count > 0)
            {
                // Only the first DbAcesso message is kept, prefixed with the method name, e.g.
                // "EspecAp.Incluir: " followed by that message.
                Erros.Add("EspecAp.Incluir: " + dbAcess.Erros[0]);
                return false;
            }
            return true;
        }// incluir

        /// <summary>
        /// Validar passes only when the last lookup on this instance returned a row, but the UPDATE
        /// keys on the current CodEsp, which need not be the code that lookup searched.
        /// </summary>
        public bool Modificar(string Banco)
        {
            Erros.Clear();
            if (Validar("mod", Banco) == false)
            {
                return false;
            }
            Sql = "UPDATE ldp_Espec_Ap SET Descricao=@Descricao " +
                  " WHERE CodEsp=@CodEsp ";
            dbAcess.addParam("@CodEsp", CodEsp);
            dbAcess.addParam("@Descricao", Descricao);
            dbAcess.execQueryUpdate(Sql, Banco);

            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("EspecAp.Modificar: " + dbAcess.Erros[0]);
                return false;
            }
            return true;
        }// Modificar

        /// <summary>
        /// Validar adds no checks for "del", so the DELETE goes out for whatever CodEsp holds; a
        /// code with no row returns true unless DbAcesso reports an error.
        /// </summary>
        public bool Excluir(string Banco)
        {
            Erros.Clear();
            if (Validar("del", Banco) == false)
            {
                return false;
            }

            Sql = " DELETE FROM ldp_Espec_Ap " +
                  " WHERE  CodEsp=@CodEsp";
            dbAcess.addParam("@CodEsp", CodEsp);
            dbAcess.execQueryUpdate(Sql, Banco);

            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("EspecAp.Excluir: " + dbAcess.Erros[0]);
                return false;
            }
            return true;
        }// Excluir

        /// <summary>
        /// "mod" checks the cached lookup, "add" queries for an existing code, and any other status
        /// passes straight through.
        /// </summary>
        private bool Validar(string Status, string Banco)
        {
            Erros.Clear();
            if (Status == "mod")
            {
                if (DsEspecAp.Tables.Count == 0)
                {
                    Erros.Add("EspecAp.Validar: O Metodo Localizar deve ser executado antes do Modificar");
                    return false;
                }
                if (DsEspecAp.Tables[0].Rows.Count == 0)
                {
                    Erros.Add("EspecAp.Validar: Especie nao encontrada");
                    return false;
                }
            }
            if (Status == "add")
            {
                DataSet ds = new DataSet();
                // The code is put into the SQL text with single quotes doubled, so O'K becomes
                // 'O''K'; a null CodEsp is searched as an empty code.
                Sql =
                "SELECT CodEsp " +
                "  FROM ldp_Espec_Ap " +
                " WHERE CodEsp='" + (CodEsp ?? "").Replace("'", "''") + "' ";
                ds = dbAcess.execSql(Sql, Banco);


                if (dbAcess.Erros.Count > 0)
                {
                    Erros.AddRange(dbAcess.Erros);
                    return false;
                }
                if (ds.Tables[0].Rows.Count > 0)
                {
                    Erros.Add("EspecAp.Validar: Especie ja cadastrada");
                    return false;
                }
            }
            return true;
        }//validar

        /// <summary>
        /// Searches by the argument rather than CodEsp and does not load the properties, but it
        /// replaces the cached DataSet, so a later Modificar validates against this result.
        /// </summary>
        public DataSet Pesquisa(string codEsp, string Banco)
        {
            Erros.Clear();
            Sql =
            "SELECT * " +
            "  FROM ldp_Espec_Ap " +
            " WHERE CodEsp='" + (codEsp ?? "").Replace("'", "''") + "' ";
            DsEspecAp = dbAcess.execSql(Sql, Banco);
            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("EspecAp.Pesquisar: " + dbAcess.Erros[0]);
                return null;
            }
            return DsEspecAp;
        }// Pesquisa

        /// <summary>
        /// On a found row CarregaAtributos overwrites CodEsp and Descricao; false means either a
        /// database error or no matching row, each with its own message in Erro.
        /// </summary>
        public bool Localizar(string Banco)
        {
            DsEspecAp = new DataSet();
            Erros.Clear();
            Sql =
            "SELECT * " +
            "  FROM ldp_Espec_Ap " +
            " WHERE CodEsp='" + (CodEsp ?? "").Replace("'", "''") + "' ";
            DsEspecAp = dbAcess.execSql(Sql, Banco);

            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("EspecAp.Localizar: " + dbAcess.Erros[0]);
                return false;
            }
            if (CarregaAtributos() == false)
            {
                return false;
            }
            return true;
        }// Localizar

        public bool IncluiDados(DataRow drDados, string Banco)
        {
            bool existe = false;

            // The species code is the first 2 chars of Dados and is read before the delete check,
            // so a "D" line needs only this field. A shorter line is reported in Erro.
            try
            {
                CodEsp = Funcoes.getString(drDados["Dados"].ToString().Substring(0, 2));
            }
            catch (Exception e)
            {
                Erro.Clear();
                Erro.Add("EspecAp.IncluiDados: " + e.Message.ToString());
                return false;
            }

            if (drDados["Operacao"].ToString() == "D")
            {
                if (Excluir(Banco) == false)
                {
                    return false;
                }
                return true;
            }

            // The lookup runs before Descricao is read from the line because a found row
            // overwrites Descricao with the stored value; reading the line afterwards lets the
            // file's description go into the update.
            if (Localizar(Banco))
            {
                existe = true;
            }
            try
            {
                Descricao = Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(2, 20));
            }
            catch (Exception e)
            {
                // Erro is not cleared here, so a not-found message left by Localizar stays in
                // front of this one.
                Erro.Add("EspecAp.IncluiDados: " + e.Message.ToString());
                return false;
            }

            // Any false Localizar, not found or a database error, sends the line to Incluir, whose
            // duplicate check runs its own query.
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
        private string _CodEsp = "";
        public string CodEsp
        {
            get { return _CodEsp; }
            set { _CodEsp = value; }
        }

        /// <summary>
        /// Returns the same list instance; assigning a new list makes later messages go into the
        /// caller's list.
        /// </summary>
        public ArrayList Erro
        {
            get { return Erros; }
            set { Erros = value; }
        }
        private string _Descricao = "";
        public string Descricao
        {
            get { return _Descricao; }
            set { _Descricao = value; }
        }

        private bool CarregaAtributos()
        {
            if (DsEspecAp.Tables.Count == 0)
            {
                Erros.Add("EspecAp.CarregaAtributos: Nenhum registro foi encontrado");
                return false;
            }
            if (DsEspecAp.Tables[0].Rows.Count == 0)
            {
                Erros.Add("EspecAp.CarregaAtributos: Nenhum registro foi encontrado");
                return false;
            }
            try
            {
                CodEsp = Funcoes.getString(DsEspecAp.Tables[0].Rows[0]["CodEsp"]);
                Descricao = Funcoes.getString(DsEspecAp.Tables[0].Rows[0]["Descricao"]);
            }
            catch (Exception e)
            {
                Erros.Add("EspecAp.CarregaAtributos: " + e.Message);
                return false;
            }
            return true;
        }

    } // EspecAp
}// Tabelas
