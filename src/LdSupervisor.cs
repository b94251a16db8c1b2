/*
 * Maintains supervisor records in ldp_ld_supervisor, keyed by CodSupervisor alone, with the
 * manager code, name, e-mail and UserAd as updatable columns. Callers set the properties and call
 * Incluir, Modificar or Excluir, passing the database name in Banco. Modificar needs a prior
 * Localizar or Pesquisa that found a row, because its check reads DsLdSupervisor. IncluiDados
 * turns one fixed-width import row into a delete, an insert or an update. Failures return false or
 * null, with messages in Erro.
 */
using System;
using System.Data;
using System.Collections;
using Util;
using dba;

namespace Tabelas
{
    public class LdSupervisor
    {
        private string Sql = "";
        private DbAcesso dbAcess = new DbAcesso();
        /// <summary>
        /// Holds the last Localizar or Pesquisa result. Validar("mod") accepts only when this has a
        /// table with at least one row.
        /// </summary>
        private DataSet DsLdSupervisor = new DataSet();
        private ArrayList Erros = new ArrayList();
        private Funcoes Funcoes = new Funcoes();


        /// <summary>
        /// CodGerente int
        /// </summary>
        int _CodGerente = 0;

        /// <summary>
        /// CodSupervisor int (11) PK,U1,FK1
        /// </summary>
        int _CodSupervisor = 0;

        /// <summary>
        /// NomeSupervisor varchar (60)
        /// </summary>
        string _NomeSupervisor = "";

        /// <summary>
        /// EmailSupervisor varchar (60)
        /// </summary>
        string _EmailSupervisor = "";

        /// <summary>
        /// UserAd varchar (60)
        /// </summary>
        string _UserAd = "";



        /// <summary>
        /// UserAd varchar (60)
        /// </summary>
        public string UserAd
        {
            get { return this._UserAd; }
            set { this._UserAd = value; }
        }


        /// <summary>
        /// CodGerente int
        /// </summary>
        public int CodGerente
        {
            get { return this._CodGerente; }
            set { this._CodGerente = value; }
        }



        /// <summary>
        /// CodSupervisor int (11) PK,U1,FK1
        /// </summary>
        public int CodSupervisor
        {
            get { return this._CodSupervisor; }
            set { this._CodSupervisor = value; }
        }


        /// <summary>
        /// NomeSupervisor varchar (60)
        /// </summary>
        public string NomeSupervisor
        {
            get { return this._NomeSupervisor; }
            set { this._NomeSupervisor = value; }
        }


        /// <summary>
        /// EmailSupervisor varchar (60)
        /// </summary>
        public string EmailSupervisor
        {
            get { return this._EmailSupervisor; }
            set { this._EmailSupervisor = value; }
        }


        /// <summary>
        /// Returns the live list rather than a copy; assigning a list redirects where later
        /// messages are written.
        /// </summary>
        public ArrayList Erro
        {
            get { return Erros; }
            set { Erros = value; }
        }


        /// <summary>
        /// Inserts all five properties as parameters, after Validar("add") confirms that
        /// CodSupervisor is not yet in the table.
        /// </summary>
        public bool Incluir(string Banco)
        {
            Erros.Clear();
            if (!Validar("add", Banco))
            {
                return false;
            }

            Sql = "INSERT INTO ldp_ld_supervisor (CodGerente, CodSupervisor, NomeSupervisor, EmailSupervisor, UserAd)      VALUES                 (@CodGerente,@CodSupervisor,@NomeSupervisor,@EmailSupervisor,@UserAd) ";
            dbAcess.addParam("@CodGerente", CodGerente);
            dbAcess.addParam("@CodSupervisor", CodSupervisor);
            dbAcess.addParam("@NomeSupervisor", NomeSupervisor);
            dbAcess.addParam("@EmailSupervisor", EmailSupervisor);
            dbAcess.addParam("@UserAd", UserAd);
            dbAcess.execQueryUpdate(Sql, Banco);
            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("LdSupervisor.Incluir: " + dbAcess.Erros[0]);
                return false;
            }
            return true;
        }


        /// <summary>
        /// Overwrites every non-key column of the stored row that has the same CodSupervisor. The
        /// check looks only at the dataset left by the last lookup, not at the current key, so
        /// Localizar or Pesquisa must have been run for this supervisor first.
        /// </summary>
        public bool Modificar(string Banco)
        {
            Erros.Clear();
            if (!Validar("mod", Banco))
            {
                return false;
            }

            // CodSupervisor appears only in the WHERE clause, so this statement never changes the
            // key itself.
            Sql = "UPDATE ldp_ld_supervisor SET CodGerente=@CodGerente,NomeSupervisor=@NomeSupervisor,EmailSupervisor=@EmailSupervisor,UserAd=@UserAd  WHERE CodSupervisor=@CodSupervisor";
            dbAcess.addParam("@CodGerente", CodGerente);
            dbAcess.addParam("@CodSupervisor", CodSupervisor);
            dbAcess.addParam("@NomeSupervisor", NomeSupervisor);
            dbAcess.addParam("@EmailSupervisor", EmailSupervisor);
            dbAcess.addParam("@UserAd", UserAd);
            dbAcess.execQueryUpdate(Sql, Banco);
            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("LdSupervisor.Modificar: " + dbAcess.Erros[0]);
                return false;
            }

            return true;
        }


        /// <summary>
        /// Deletes by CodSupervisor alone. Validar("del") performs no lookup, so a missing
        /// supervisor still returns true when the database reports no error.
        /// </summary>
        public bool Excluir(string Banco)
        {
            Erros.Clear();
            if (!Validar("del", Banco))
            {
                return false;
            }

            // Deleta registro principal
            Sql = " DELETE FROM ldp_ld_supervisor  WHERE CodSupervisor=@CodSupervisor ";
            dbAcess.addParam("@CodSupervisor", CodSupervisor);
            dbAcess.execQueryUpdate(Sql, Banco);
            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("LdSupervisor.Excluir: " + dbAcess.Erros[0]);
                return false;
            }

            return true;
        }


        /// <summary>
        /// "mod" inspects only DsLdSupervisor, "add" queries by CodSupervisor, and any other Status
        /// returns true.
        /// </summary>
        private bool Validar(string Status, string Banco)
        {
            Erros.Clear();
            
            DataSet Ds;

            if (Status == "mod")
            {
                if (DsLdSupervisor.Tables.Count == 0)
                {
                    Erros.Add("LdSupervisor.Validar: O Metodo Localizar deve ser executado antes do Modificar");
                    return false;
                }
             
                if (DsLdSupervisor.Tables[0].Rows.Count == 0)
                {
                    Erros.Add("LdSupervisor.Validar: LdSupervisor nao encontrado");
                    return false;
                }

            }
            if (Status == "add")
            {
                Ds = new DataSet();
                Sql = "SELECT CodSupervisor FROM ldp_ld_supervisor  WHERE CodSupervisor=" + CodSupervisor + " ";
                Ds = dbAcess.execSql(Sql, Banco);
                if (dbAcess.Erros.Count > 0)
                {
                    Erros.AddRange(dbAcess.Erros);
                    return false;
                }
                // Tables[0] is read on the assumption that execSql returns a table when it reports
                // no error. An existing row for this CodSupervisor refuses the insert.
                if (Ds.Tables[0].Rows.Count > 0)
                {
                    Erros.Add("LdSupervisor.Validar: LdSupervisor ja cadastrado");
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// Este metodo faz uma pesquisa na tabela ldp_ld_supervisor 
        /// </summary>
        /// <param name="codSupervisor">int (pk,U1,fk1)</param>
        /// <returns>System.Data.DataSet</returns>
        public DataSet Pesquisa(int codSupervisor, string Banco)
        {
            // Selects only CodSupervisor but still replaces DsLdSupervisor, so a hit lets
            // Validar("mod") pass even though CarregaAtributos never runs and the properties keep
            // their current values. A database error returns null.
            Erros.Clear();
            Sql = "SELECT CodSupervisor FROM ldp_ld_supervisor  WHERE CodSupervisor=" + codSupervisor + " ";
            DsLdSupervisor = dbAcess.execSql(Sql, Banco);
            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("LdSupervisor.Pesquisar: " + dbAcess.Erros[0]);
                return null;
            }
            return DsLdSupervisor;
        }


        public bool Localizar(string Banco)
        {
            DsLdSupervisor = new DataSet();
            Erros.Clear();

            // Every column is selected because CarregaAtributos reads CodGerente, NomeSupervisor,
            // EmailSupervisor and UserAd by name.
            Sql = "SELECT * FROM ldp_ld_supervisor  WHERE CodSupervisor=" + CodSupervisor + " ";
            DsLdSupervisor = dbAcess.execSql(Sql, Banco);
            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("LdSupervisor.Localizar: " + dbAcess.Erros[0]);
                return false;
            }

            if (!CarregaAtributos())
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Copies the first row into all five properties, replacing whatever the caller had set. A
        /// missing table or row gives "Nenhum registro foi encontrado" and false.
        /// </summary>
        private bool CarregaAtributos()
        {
            if (DsLdSupervisor.Tables.Count == 0)
            {
                Erros.Add("LdSupervisor.CarregaAtributos: Nenhum registro foi encontrado");
                return false;
            }

            if (DsLdSupervisor.Tables[0].Rows.Count == 0)
            {
                Erros.Add("LdSupervisor.CarregaAtributos: Nenhum registro foi encontrado");
                return false;
            }

            try
            {
                CodGerente = Funcoes.getInt(DsLdSupervisor.Tables[0].Rows[0]["CodGerente"]);
                CodSupervisor = Funcoes.getInt(DsLdSupervisor.Tables[0].Rows[0]["CodSupervisor"]);
                NomeSupervisor = Funcoes.getString(DsLdSupervisor.Tables[0].Rows[0]["NomeSupervisor"]);
                EmailSupervisor = Funcoes.getString(DsLdSupervisor.Tables[0].Rows[0]["EmailSupervisor"]);
                UserAd = Funcoes.getString(DsLdSupervisor.Tables[0].Rows[0]["UserAd"]);
            }
            catch (Exception e)
            {
                Erros.Add("LdSupervisor.CarregaAtributos: " + e.Message.ToString());
                return false;
            }
            return true;
        }

        public bool IncluiDados(DataRow drDados, string Banco)
        {
            bool Existe = false;
            // A "Dados" shorter than 10 characters is reported in Erro.
            try
            {
                // Only the key, at characters 0-9, is parsed before the operation is chosen,
                // because a delete needs nothing else.
                CodSupervisor = Funcoes.getInt(drDados["Dados"].ToString().Substring(0, 10));
            }
            catch (Exception e)
            {
                Erro.Clear();
                Erro.Add("LdSupervisor.IncluiDados: " + e.Message.ToString());
                return false;
            }

            // Exclusão
            if (drDados["Operacao"].ToString() == "D")
            {
                // Reached only when "Operacao" is exactly "D"; any other value leads to an insert
                // or an update.
                if (!Excluir(Banco))
                {
                    return false;
                }

                return true;
            }

            // Alteração
            if (Localizar(Banco))
            {
                // A false result, from a missing row or a query error, leads to Incluir below.
                Existe = true;
            }
            // These values are assigned after Localizar because Localizar overwrites every
            // property from the stored row. Done in the other order, Modificar would write the old
            // values back.
            try
            {
                // CodGerente sits at 10-19, followed by three sixty-character fields at 20-79,
                // 80-139 and 140-199, so a full record is 200 characters. A 150-character record,
                // for example, fails at the UserAd slice after the earlier fields have already
                // been assigned.
                CodGerente = Funcoes.getInt(drDados["Dados"].ToString().Substring(10, 10));
                NomeSupervisor = Funcoes.getString(drDados["Dados"].ToString().Substring(20, 60));
                EmailSupervisor = Funcoes.getString(drDados["Dados"].ToString().Substring(80, 60));
                UserAd = Funcoes.getString(drDados["Dados"].ToString().Substring(140, 60));
            }
            catch (Exception e)
            {
                // Unlike the first catch, this one does not clear Erro, so a message from a failed
                // Localizar can appear before this one.
                Erro.Add("LdSupervisor.IncluiDados: " + e.Message.ToString());
                return false;
            }

            // Incluir and Modificar both clear Erro on entry. Modificar passes its check because
            // the Localizar that set Existe left a row in DsLdSupervisor.
            if (!Existe)
            {
                if (!Incluir(Banco))
                {
                    return false;
                }
            }
            else
            {
                if (!Modificar(Banco))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
