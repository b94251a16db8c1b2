/*
 * Maintains units of measure in ldp_tab_unidade, keyed by the text code Un with one Descricao
 * column. Incluir, Modificar, Excluir, Localizar and Pesquisa share one DataSet and one error
 * list, and Modificar depends on an earlier lookup that found the row. Because the key is text,
 * the queries built by concatenation double each single quote in it. IncluiDados reads a
 * fixed-width import row and deletes, inserts or updates accordingly.
 */
using System;
using System.Data;
using System.Collections;
using Util;
using dba;

namespace Tabelas
{
    public class TabUnidade
    {
        private string Sql = "";
        private DbAcesso dbAcess = new DbAcesso();
        /// <summary>
        /// Holds the last Localizar or Pesquisa result. Validar("mod") reads only this dataset, not
        /// the current Un.
        /// </summary>
        private DataSet DsTabUnidade = new DataSet();
        private ArrayList Erros = new ArrayList();
        private Funcoes Funcoes = new Funcoes();


        /// <summary>
        /// Unidade de Medida PK,U1
        /// </summary>
        string _Un = "";

        /// <summary>
        /// Description varchar (15)
        /// </summary>
        string _Descricao = "";



        /// <summary>
        /// Unidade de Medida PK,U1
        /// </summary>
        public string Un
        {
            get { return this._Un; }
            set { this._Un = value; }
        }


        /// <summary>
        /// Description varchar (15)
        /// </summary>
        public string Descricao
        {
            get { return this._Descricao; }
            set { this._Descricao = value; }
        }


        /// <summary>
        /// Returns the live list rather than a copy; assigning a list redirects later messages.
        /// </summary>
        public ArrayList Erro
        {
            get { return Erros; }
            set { Erros = value; }
        }


        /// <summary>
        /// Inserts Un and Descricao as parameters once Validar("add") finds no row with this Un.
        /// </summary>
        public bool Incluir(string Banco)
        {
            Erros.Clear();
            if (!Validar("add", Banco))
            {
                return false;
            }

            Sql = "INSERT INTO ldp_tab_unidade (Un,Descricao)      VALUES                 (@Un,@Descricao) ";
            dbAcess.addParam("@Un", Un);
            dbAcess.addParam("@Descricao", Descricao);
            dbAcess.execQueryUpdate(Sql, Banco);
            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("TabUnidade.Incluir: " + dbAcess.Erros[0]);
                return false;
            }
            return true;
        }


        /// <summary>
        /// Updates only Descricao for the current Un. The check passes if the last lookup left any
        /// row in DsTabUnidade.
        /// </summary>
        public bool Modificar(string Banco)
        {
            Erros.Clear();
            if (!Validar("mod", Banco))
            {
                return false;
            }

            Sql = "UPDATE ldp_tab_unidade SET Descricao=@Descricao  WHERE Un=@Un";
            dbAcess.addParam("@Un", Un);
            dbAcess.addParam("@Descricao", Descricao);
            dbAcess.execQueryUpdate(Sql, Banco);
            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("TabUnidade.Modificar: " + dbAcess.Erros[0]);
                return false;
            }

            return true;
        }


        /// <summary>
        /// Deletes by Un with no prior lookup, because Validar("del") runs no check. A missing unit
        /// still yields true when the database reports no error.
        /// </summary>
        public bool Excluir(string Banco)
        {
            Erros.Clear();
            if (!Validar("del", Banco))
            {
                return false;
            }

            // Deleta registro principal
            Sql = " DELETE FROM ldp_tab_unidade  WHERE Un=@Un ";
            dbAcess.addParam("@Un", Un);
            dbAcess.execQueryUpdate(Sql, Banco);
            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("TabUnidade.Excluir: " + dbAcess.Erros[0]);
                return false;
            }

            return true;
        }


        private bool Validar(string Status, string Banco)
        {
            Erros.Clear();
            
            DataSet Ds;

            if (Status == "mod")
            {
                if (DsTabUnidade.Tables.Count == 0)
                {
                    Erros.Add("TabUnidade.Validar: O Metodo Localizar deve ser executado antes do Modificar");
                    return false;
                }
             
                if (DsTabUnidade.Tables[0].Rows.Count == 0)
                {
                    Erros.Add("TabUnidade.Validar: TabUnidade nao encontrado");
                    return false;
                }

            }
            if (Status == "add")
            {
                Ds = new DataSet();
                // Doubling quotes keeps the value inside the SQL literal: p'c becomes 'p''c'. Un
                // must not be null here, since Replace is called on it.
                Sql = "SELECT Un FROM ldp_tab_unidade  WHERE Un='" + Un.Replace("'", "''") + "' ";
                Ds = dbAcess.execSql(Sql, Banco);
                if (dbAcess.Erros.Count > 0)
                {
                    Erros.AddRange(dbAcess.Erros);
                    return false;
                }
                // Any row found means the unit already exists, and the insert is refused.
                if (Ds.Tables[0].Rows.Count > 0)
                {
                    Erros.Add("TabUnidade.Validar: TabUnidade ja cadastrado");
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// Este metodo faz uma pesquisa na tabela ldp_tab_unidade 
        /// </summary>
        /// <param name="un">string (pk,U1)</param>
        /// <returns>System.Data.DataSet</returns>
        public DataSet Pesquisa(string un, string Banco)
        {
            // The un argument is quoted the same way and must not be null. The result replaces
            // DsTabUnidade, so a hit also lets a later Modificar pass, and a database error
            // returns null.
            Erros.Clear();
            Sql = "SELECT Un FROM ldp_tab_unidade  WHERE Un='" + un.Replace("'", "''") + "' ";
            DsTabUnidade = dbAcess.execSql(Sql, Banco);
            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("TabUnidade.Pesquisar: " + dbAcess.Erros[0]);
                return null;
            }
            return DsTabUnidade;
        }


        public bool Localizar(string Banco)
        {
            DsTabUnidade = new DataSet();
            Erros.Clear();

            // Both columns are selected because CarregaAtributos reads Un and Descricao by name.
            Sql = "SELECT Un,Descricao FROM ldp_tab_unidade  WHERE Un='" + Un.Replace("'", "''") + "' ";
            DsTabUnidade = dbAcess.execSql(Sql, Banco);
            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("TabUnidade.Localizar: " + dbAcess.Erros[0]);
                return false;
            }

            if (!CarregaAtributos())
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Copies the first row's Un and Descricao into the properties, replacing the caller's
        /// Descricao. No table or no row gives "Nenhum registro foi encontrado" and false.
        /// </summary>
        private bool CarregaAtributos()
        {
            if (DsTabUnidade.Tables.Count == 0)
            {
                Erros.Add("TabUnidade.CarregaAtributos: Nenhum registro foi encontrado");
                return false;
            }

            if (DsTabUnidade.Tables[0].Rows.Count == 0)
            {
                Erros.Add("TabUnidade.CarregaAtributos: Nenhum registro foi encontrado");
                return false;
            }

            try
            {
                Un = Funcoes.getString(DsTabUnidade.Tables[0].Rows[0]["Un"]);
                Descricao = Funcoes.getString(DsTabUnidade.Tables[0].Rows[0]["Descricao"]);
            }
            catch (Exception e)
            {
                Erros.Add("TabUnidade.CarregaAtributos: " + e.Message.ToString());
                return false;
            }
            return true;
        }

        public bool IncluiDados(DataRow drDados, string Banco)
        {
            bool Existe = false;
            // A "Dados" shorter than 2 characters is reported in Erro.
            try
            {
                // The key is the first two characters, which is all a delete needs.
                Un = Funcoes.getString(drDados["Dados"].ToString().Substring(0, 2));
            }
            catch (Exception e)
            {
                Erro.Clear();
                Erro.Add("TabUnidade.IncluiDados: " + e.Message.ToString());
                return false;
            }

            // Exclusão
            if (drDados["Operacao"].ToString() == "D")
            {
                // Reached only when "Operacao" is exactly "D".
                if (!Excluir(Banco))
                {
                    return false;
                }

                return true;
            }

            // Alteração
            if (Localizar(Banco))
            {
                Existe = true;
            }
            // Descricao is read after Localizar, because Localizar would otherwise replace it with
            // the stored value before Modificar writes it.
            try
            {
                // Takes characters 2 to 16, fifteen in all, so a record needs at least 17
                // characters; a 10-character record, for example, fails here.
                Descricao = Funcoes.getString(drDados["Dados"].ToString().Substring(2, 15));
            }
            catch (Exception e)
            {
                // Erro is not cleared here, so a message from a failed Localizar may appear before
                // this one.
                Erro.Add("TabUnidade.IncluiDados: " + e.Message.ToString());
                return false;
            }

            // Existe is true only when Localizar found the unit. Incluir and Modificar each clear
            // Erro first.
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
