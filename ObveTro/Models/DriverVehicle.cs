using System;
using System.Collections.Generic;
using System.Linq;

namespace ObveTro.Models {
    /// <summary>
    /// One driver paired with one vehicle for one day. The static methods build and store the daily
    /// set of these rows.
    /// </summary>
    public class DriverVehicle {
        public Guid DriverVehicleId { get; set; }
        public Guid DriverId { get; set; }
        public Driver Driver { get; set; }
        public Guid VehicleId { get; set; }
        public Vehicle Vehicle { get; set; }
        public DateTime Date { get; set; }

        /// <summary>
        /// Everything runs against one context, so the loaded drivers and vehicles stay tracked and
        /// the new rows can refer to them. Each call inserts a new set of pairs dated today.
        /// </summary>
        public static DriverVehicleAssignModel GenerateDriverVehicleList(DbContextAPI _db) {

            //Inicialitzem l'objecte DriverVehicleAssignModel el qual es el que retornarem com a resposta al Jquery.
            DriverVehicleAssignModel driverVehicleAssignModel = new DriverVehicleAssignModel();

            //Inicialitzem la llista de DriverVehicle la qual es la que omplirem amb les dades finals i per tant sera emmagatzemada a la BBDD. 
            List<DriverVehicle> driverVehicleList = new List<DriverVehicle>();

            //Busquem tots els conductors actius, incloent-hi les seves categories de conduccio.
            List<Driver> AvailableDrivers = _db.Drivers.Include("VehicleCategories").Where(m => m.Active == true).ToList();

            //Busquem tots els vehicles actius.
            List<Vehicle> AvailableVehicles = _db.Vehicles.Where(m => m.Active == true).ToList();            

            //Creem la llista DriverVehicle a la qual inserirem els parells conductor - vehicle mitjançant el criteri que hem decidit definint el metode CreateDriverVehicleList.
            driverVehicleList = CreateDriverVehicleList(AvailableDrivers, AvailableVehicles, driverVehicleAssignModel);
            
            //Finalment inserim aquest llista - la qual ja esta creada - a la BBDD.
            InsertDriverVehiclesToDatabase(driverVehicleList, _db);

            //Retornem l'objecte creat que emmagatzema la resposta del Jquery.
            return driverVehicleAssignModel;
        }

        ///<summary>
        ///Aquest metode pertany a la classe DriverVehicle i s'encarrega de generar els parells de conductor/Vehicle segons determinats criteris. També afegeix 
        ///els conductors que no hagin sigut assignats (propietat Assigned = false) i els vehicles per als quals no hagi sigut possible crear un parell 
        ///(propietat AssignedError = true) a l'objecte DriverVehicleAssignModel que s'indica com a paràmetre.
        ///</summary>
        private static List<DriverVehicle> CreateDriverVehicleList(List<Driver> AvailableDrivers, List<Vehicle> AvailableVehicles, DriverVehicleAssignModel dvm) {

            //Creem una llista de parells de tipus DriverVehicle on hi haurà aquells conductors que puguin conduir la furgoneta.
            List<DriverVehicle> DriverVehicleList = new List<DriverVehicle>();

            //Creem una llista temporal per a emmagatzemar els conductors que puguin conduir la furgoneta que estem intentant assignar
            //i que no hagin sigut assignats encara fins a quedarnos amb aquell que te menys categories de conduccio. 
            List<Driver> driversForVehicle;

            //Recorrem les furgonetes mentre quedin conductors i furgonetes sense assignar. Els conductors no assignats que puguin conduir la furgoneta
            //seràn afegits a la llista driversForVehicle. 
            while (AvailableDrivers.Where(m => m.Assigned == false).Count() > 0 && AvailableVehicles.Where(n => n.Assigned == false).Count() > 0) {
                // Every unassigned vehicle visited here ends with Assigned set, whether paired or
                // not. One pass therefore exhausts the vehicles and the while check stops.
                // Vehicles are served in list order, so earlier ones get first pick of drivers.
                foreach (Vehicle itemVehicle in AvailableVehicles) {
                    if (itemVehicle.Assigned) continue;
                    // VehicleCategories is filled only because the query used Include. The
                    // collection is not virtual, so it is not lazy-loaded. Drivers already paired
                    // earlier in this pass are excluded.
                    driversForVehicle = AvailableDrivers.Where(m => (m.VehicleCategories.Contains(itemVehicle.VehicleCategory) && m.Assigned == false)).ToList();

                    //En aquest cas afegirem diferents tipus de casos. En el cas de ser un sol conductor que pot assignarse a una furgoneta
                    //l'afegirem directament en forma de parell i el retornarem afegit a la llista de parells.
                    if (driversForVehicle.Count == 1) {
                        DriverVehicleList.Add(AddDriverVehicleToList(driversForVehicle[0], itemVehicle));
                    //En cas de trobarnos que poden assignar-se aquesta furgoneta a més d'un conductor el que farem es fer un recorregut entre totes aquestes opcions per a
                    //discriminar cap a quin conductor dirigirem la furgoneta en qüestió. En el nostre cas triem el conductor que té menys categories de conduccio,
                    //de manera que els conductors amb més opcions quedin lliures per a altres furgonetes. El parell creat marca el conductor i la furgoneta amb Assigned = true.
                    } else if (driversForVehicle.Count > 1) {
                        // Fewest categories wins, and strict less-than keeps the first driver in
                        // list order on a tie. Example: for a category B vehicle, a driver holding
                        // B and C (2) loses to one holding only B (1), leaving the first free for
                        // a C vehicle.
                        Driver minVehicleDriver = null;
                        foreach (Driver itemDriver in driversForVehicle) {
                            if (minVehicleDriver == null) minVehicleDriver = itemDriver;
                            else
                            if (itemDriver.VehicleCategories.Count < minVehicleDriver.VehicleCategories.Count) minVehicleDriver = itemDriver;
                        }
                        DriverVehicleList.Add(AddDriverVehicleToList(minVehicleDriver, itemVehicle));
                    //En aquest últim cas (el cas ""else"") el que ocorre es que no hi ha cap conductor que pugui assignarse a la furgoneta. És per aixo que marquem la 
                    //furgoneta per a mostrar-la en el Jquery com a NON Assigned, és a dir; hem intentat assignar aquest tipus de furgoneta però no hi ha cap
                    //conductor disponible per a aquest tipus de furgoneta. Les furgonetes amb la propietat AssignedError = true són aquelles que s'han intentat 
                    //generar però no n'hi ha disponibilitat de conductors. 
                    } else {
                        // Marking the vehicle as assigned keeps it out of further matching.
                        // AssignedError is what puts it in the unpaired report.
                        itemVehicle.Assigned = true;
                        itemVehicle.AssignedError = true;
                    }
                }
            }

            //A continuació assignem a la propiedat DriverVehicles de la resposta la llista de parells que hem creat
            dvm.DriverVehicles = DriverVehicleList;

            //Recorrem tots els conductors actius afegint només els conductors que no tenen assignada cap furgoneta a la llista de conductors no assignats.
            foreach (Driver item in AvailableDrivers) {
                // dvm.Drivers stays null, not empty, when every driver was paired.
                if (item.Assigned == false) {
                    //Realitzem l'instanciació d'un llistat de conductors dintre del procés de creació de la llista per a evitar una excepció.
                    if (dvm.Drivers == null) dvm.Drivers = new List<Driver>();
                    dvm.Drivers.Add(item);
                }
            }

            //Recorrem totes les furgonetes actives afegint únicament les furgonetes per a les quals no s'ha pogut generar cap parell.  
            foreach (Vehicle item in AvailableVehicles) {
                // Only vehicles that were tried and found no driver are reported. With no active
                // drivers the loop never runs, no vehicle gets AssignedError, and dvm.Vehicles
                // stays null.
                if (item.AssignedError == true) {
                    //Realitzem l'instanciació d'un llistat de furgonetes dintre del procés de creació de la llista per a evitar una excepció.
                    if (dvm.Vehicles == null) dvm.Vehicles = new List<Vehicle>();                   
                    dvm.Vehicles.Add(item);
                }                
            }

            //Retornem la llista de parells creada, la qual s'emmagatzema a través del metode InsertDriverVehiclesToDatabase.
            return DriverVehicleList;
        }

        ///<summary>
        ///Aquest metode és l'encarregat de preparar el parell de tipus Driver - Vehicle, assignant el valor TRUE a les propietatas Assigned del vehicle i del driver
        ///i afegint el valor d'un nou Identificador així com la data actual, i retornar el parell creat. 
        ///</summary>
        private static DriverVehicle AddDriverVehicleToList(Driver driver, Vehicle vehicle) {
            // The flags are set here so the Where filters skip this driver and vehicle for the
            // rest of the pass.
            vehicle.Assigned = true;
            driver.Assigned = true;
            // Only the navigations are set. Entity Framework fills DriverId and VehicleId from the
            // tracked driver and vehicle on save. Date is the local server date cut to midnight.
            DriverVehicle driverVehicle = new DriverVehicle {
                DriverVehicleId = Guid.NewGuid(),
                Driver = driver,
                Vehicle = vehicle,
                Date = DateTime.Now.Date,
            };
            return driverVehicle;
        }

        ///<summary>
        ///Aquest metode es l'encarregat de rebre una llista de parells i desprès de iterarla anar afegint cadascun del parells a la base de dades.
        ///Un cop afegits tots els parells fem un .SaveChanges per a que a travès de la connexió amb la base de dades es desin els canvis.  
        ///</summary>
        public static void InsertDriverVehiclesToDatabase(List<DriverVehicle> DriverVehicleAssigns, DbContextAPI _db) {
            // Driver and vehicle are already tracked, so Add inserts only the new DriverVehicle
            // rows.
            foreach (DriverVehicle driverVehicle in DriverVehicleAssigns) {
                _db.DriverVehicles.Add(driverVehicle);
            }
            // A single SaveChanges writes all pairs in one transaction, so if it fails none are
            // stored. An empty list saves nothing.
            _db.SaveChanges();
        }      
    }
}
